/*
 * Describes a selectable page layout and its text regions. FileName only removes spaces, so "One
 * Column With Menu" gives OneColumnWithMenu.ascx.
 */
using System;
using System.Collections.Generic;
using LorsaFen.App.Helpers;

namespace LorsaFen.App.Models
{
  public class PageLayout
  {
    public virtual int PageLayoutId { get; set; }
    public virtual string Name { get; set; }
    public virtual string Description { get; set; }
    public virtual int Position { get; set; }

    public virtual IList<TextRegion> TextRegions { get; set; }

    public virtual string FileName
    {
      get
      {
        return Name.Replace(" ", "") + ".ascx";
      }
    }
  }
}
