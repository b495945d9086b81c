/*
 * A persisted user with a login, name parts, an administrator flag, and a password hash with its
 * separate salt. Its members are virtual for NHibernate.
 */
namespace LorsaFen.App.Models
{
    public class User
    {
        public virtual int UserId { get; set; }
        public virtual string Login { get; set; }
        public virtual string PasswordHash { get; set; }
        public virtual string PasswordSalt { get; set; }
        public virtual string FirstName { get; set; }
        public virtual string MiddleName { get; set; }
        public virtual string LastName { get; set; }
        public virtual bool IsSystemAdministrator { get; set; }
    }
}
