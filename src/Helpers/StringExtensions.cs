/*
 * Parses strings to numbers, dates and booleans, falling back to 0, false or null instead of
 * throwing. Two helpers convert between an HTML img tag and an image path relative to the web
 * root.
 */
using System;
using System.Web;
using System.Text.RegularExpressions;
using System.Web.Mvc;
using System.Linq.Expressions;
using System.Web.UI;

namespace LorsaFen.App.Helpers
{
  public static class StringExtensions
  {
    /// <summary>
    /// Null, empty or non-numeric input returns 0, so a real 0 looks the same as a failed parse.
    /// </summary>
    public static int ToInt(this string value)
    {
      int i = 0;
      int.TryParse(value, out i);
      return i;
    }

    public static int? ToNullableInt(this string value)
    {
      int i = 0;
      if (int.TryParse(value, out i))
      {
        return i;
      }

      return null;
    }

    public static decimal ToDecimal(this string value)
    {
      decimal d = 0;
      decimal.TryParse(value, out d);
      return d;
    }

    /// <summary>
    /// Unlike the other converters, this one throws on a name that is not a member of T.
    /// </summary>
    public static T ToEnum<T>(this string value)
    {
      return (T)Enum.Parse(typeof(T), value);
    }

    public static DateTime? ToNullableDateTime(this string value)
    {
      DateTime dt;

      if (DateTime.TryParse(value, out dt))
      {
        return dt;
      }

      return null;
    }

    public static bool ToBool(this string value)
    {
      bool result = false;
      bool.TryParse(value, out result);
      return result;
    }

    public static string ParseImagePath(this string value, HttpRequest request)
    {
      // Takes the src of the first self-closing img tag. A tag ended by a bare > does not match
      // and gives null, as does an empty src.
      var regex = new Regex("<img[^>]*src=\"(?<IMG_SRC>[^\"]*)\"[^>]*?/>");
      var match = regex.Match(value);
      
      if (string.IsNullOrEmpty(match.Groups["IMG_SRC"].Value))
      {
        return null;
      }
      else
      {
        // Strips the root but keeps the slash: with root /app, /app/img/a.png gives /img/a.png,
        // while /app alone or an outside URL comes back unchanged.
        if (UrlHelpers.GetWebRoot(request).Length > 0 && match.Groups["IMG_SRC"].Value.StartsWith(UrlHelpers.GetWebRoot(request) + "/"))
        {
          return match.Groups["IMG_SRC"].Value.Substring(UrlHelpers.GetWebRoot(request).Length);
        }
        else
        {
          return match.Groups["IMG_SRC"].Value;
        }
      }
    }

    public static string ToImageTag(this string value, HttpRequest request)
    {
      // Empty input gives an empty string. With root /app, the path /img/a.png becomes a tag with
      // src /app/img/a.png, and with no root the path is used as given.
      if (string.IsNullOrEmpty(value))
        return string.Empty;
      else if (UrlHelpers.GetWebRoot(request).Length > 0)
      {
        // Reverses ParseImagePath by putting the root back before the path's leading slash.
        return string.Format("<img src=\"{0}/{1}\" />", UrlHelpers.GetWebRoot(request), value.TrimStart('/'));
      }
      else
      {
        return string.Format("<img src=\"{0}\" />", value);
      }
    }

    public static bool IsNullOrEmpty(this string value)
    {
      return string.IsNullOrEmpty(value);
    }

    public static bool IsNotNullOrEmpty(this string value)
    {
      return !string.IsNullOrEmpty(value);
    }
  }
}
