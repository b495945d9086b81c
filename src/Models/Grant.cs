/*
 * A grant entity with application dates, descriptive text and audit fields.
 */
using System;
using LorsaFen.App.Helpers;

namespace LorsaFen.App.Models
{
  /// <summary>
  /// Members are virtual so that NHibernate can build lazy-loading proxies.
  /// </summary>
  public class Grant : IHaveAuditInformation
  {
    public virtual int Id { get; set; }
    public virtual string Name { get; set; }
    /// <summary>
    /// The application dates are nullable, so a grant may have no start date, no end date, or
    /// neither.
    /// </summary>
    public virtual DateTime? ApplicationStartDate { get; set; }
    public virtual DateTime? ApplicationEndDate { get; set; }
    public virtual bool ShowDates { get; set; }
    public virtual string Description { get; set; }
    public virtual string ConfirmationMessage { get; set; }
    /// <summary>
    /// These four members fulfil IHaveAuditInformation.
    /// </summary>
    public virtual DateTime CreatedAt { get; set; }
    public virtual User CreatedBy { get; set; }
    public virtual DateTime UpdatedAt { get; set; }
    public virtual User UpdatedBy { get; set; }
  }
}
