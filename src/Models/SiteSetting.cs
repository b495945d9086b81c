/*
 * Holds one keyed setting whose value can be read as text, integer or boolean.
 */
using System;

namespace LorsaFen.App.Models
{
  public class SiteSetting
  {
    public virtual int SiteSettingId { get; set; }
    public virtual string SettingKey { get; set; }
    public virtual string Text { get; set; }
    public virtual int Integer { get; set; }
    public virtual bool Boolean { get; set; }
  }
}
