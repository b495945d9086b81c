/*
 * Maps SiteSetting to the Cms_SiteSettings table, with SiteSettingId as identifier and four value
 * columns.
 */
using System;
using FluentNHibernate.Mapping;

namespace LorsaFen.App.Models.Mappings
{
  public class SiteSettingMap : ClassMap<SiteSetting>
  {
    public SiteSettingMap()
    {
      Table("Cms_SiteSettings");

      Id(x => x.SiteSettingId);

      Map(x => x.SettingKey);
      Map(x => x.Text);
      Map(x => x.Integer);
      Map(x => x.Boolean);
    }
  }
}
