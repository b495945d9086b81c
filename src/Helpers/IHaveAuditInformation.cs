/*
 * Audit fields that AuditEventListener fills in with a time and user on insert and update.
 */
using System;
using LorsaFen.App.Models;

namespace LorsaFen.App.Helpers
{
    interface IHaveAuditInformation
    {
        DateTime CreatedAt { get; set; }
        User CreatedBy { get; set; }
        DateTime UpdatedAt { get; set; }
        User UpdatedBy { get; set; }
    }
}
