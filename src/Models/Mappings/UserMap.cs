/*
 * Maps User to the Cms_Users table, with UserId as the identifier and one column for each listed
 * property.
 */
using FluentNHibernate.Mapping;

namespace LorsaFen.App.Models.Mappings
{
	public class UserMap : ClassMap<User>
	{
		public UserMap()
		{
			Table("Cms_Users");
			Id(x => x.UserId);
			Map(x => x.Login);
			Map(x => x.PasswordHash);
			Map(x => x.PasswordSalt);
			Map(x => x.FirstName);
			Map(x => x.MiddleName);
			Map(x => x.LastName);
			Map(x => x.IsSystemAdministrator);
		}
	}
}
