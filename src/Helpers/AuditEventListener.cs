/*
 * Stamps audit fields on entities that implement IHaveAuditInformation just before NHibernate
 * inserts or updates them. Each hook takes the current time and the user from the current web
 * session. It writes them into the event's state array, which holds the values NHibernate
 * persists, and also onto the entity so the object in memory matches. Inserts set both the created
 * and updated fields, updates set only the updated ones, and the async hooks run the sync
 * versions.
 */
using System;
using System.Security.Principal;
using System.Threading;
using System.Threading.Tasks;
using NHibernate.Event;
using System.Web;
using LorsaFen.App.Models;

namespace LorsaFen.App.Helpers
{
    [Serializable]
    public class AuditEventListener : IPreUpdateEventListener, IPreInsertEventListener
    {

        public bool OnPreUpdate(PreUpdateEvent @event)
        {
            var item = @event.Entity as IHaveAuditInformation;
            // Other entities pass through unchanged. Returning false lets NHibernate go ahead,
            // while true would cancel the operation.
            if (item == null)
                return false;

            var now = DateTime.Now;
            // GetLoggedInUser yields null when no user is stored in the session, so the stamp is
            // then null.
            var user = SecurityHelpers.GetLoggedInUser(System.Web.HttpContext.Current.Session);

            // The SQL is built from the state array, so setting only the entity's property at this
            // stage would not reach the database.
            Set(@event.Persister, @event.State, "UpdatedAt", now);
            Set(@event.Persister, @event.State, "UpdatedBy", user);

            item.UpdatedAt = now;
            item.UpdatedBy = user;

            return false;
        }

        public bool OnPreInsert(PreInsertEvent @event)
        {
            var item = @event.Entity as IHaveAuditInformation;
            if (item == null)
                return false;

            var now = DateTime.Now;
            var user = SecurityHelpers.GetLoggedInUser(System.Web.HttpContext.Current.Session);

            Set(@event.Persister, @event.State, "CreatedAt", now);
            Set(@event.Persister, @event.State, "CreatedBy", user);
            Set(@event.Persister, @event.State, "UpdatedAt", now);
            Set(@event.Persister, @event.State, "UpdatedBy", user);

            item.CreatedAt = now;
            item.CreatedBy = user;
            item.UpdatedAt = now;
            item.UpdatedBy = user;

            return false;
        }

        public Task<bool> OnPreUpdateAsync(PreUpdateEvent @event, CancellationToken cancellationToken)
        {
            return Task.FromResult(OnPreUpdate(@event));
        }

        public Task<bool> OnPreInsertAsync(PreInsertEvent @event, CancellationToken cancellationToken)
        {
            return Task.FromResult(OnPreInsert(@event));
        }

        private void Set(NHibernate.Persister.Entity.IEntityPersister persister, object[] state, string propertyName, object value)
        {
            // Finds the slot by the property's position in the mapping. If PropertyNames is
            // [Title, UpdatedAt, UpdatedBy], "UpdatedAt" gives index 1. A name that is not mapped
            // gives -1 and is skipped.
            var index = Array.IndexOf(persister.PropertyNames, propertyName);
            if (index == -1)
                return;
            state[index] = value;
        }
    }
}
