/*
 * Maps Grant to the Gm_Grants table. Id is stored in column GrantId, and the creator and updater
 * are stored as user foreign keys. Every other property uses a column of its own name.
 */
using FluentNHibernate.Mapping;

namespace LorsaFen.App.Models.Mappings
{
    public class GrantMap : ClassMap<Grant>
    {
        public GrantMap()
        {
            Table("Gm_Grants");
            Id(x => x.Id).Column("GrantId");
            Map(x => x.Name);
            Map(x => x.ApplicationStartDate);
            Map(x => x.ApplicationEndDate);
            Map(x => x.ShowDates);
            Map(x => x.Description);
            Map(x => x.ConfirmationMessage);
            Map(x => x.CreatedAt);
            References(x => x.CreatedBy).Column("CreatedByUserId");
            Map(x => x.UpdatedAt);
            References(x => x.UpdatedBy).Column("UpdatedByUserId");
        }
    }
}
