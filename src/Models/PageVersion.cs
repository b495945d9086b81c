/*
 * Stores one saved version of a node's content as a list of text fragments, with created and
 * updated audit fields and an optional publish time and user. The fragment list starts empty.
 */
using System;
using System.Collections.Generic;
using LorsaFen.App.Helpers;

namespace LorsaFen.App.Models
{
  public class PageVersion : IHaveAuditInformation
  {
    public virtual int PageVersionId { get; set; }
    public virtual Node Node { get; set; }
    public virtual IList<TextFragment> TextFragments { get; set; }

    public virtual DateTime CreatedAt { get; set; }
    public virtual User CreatedBy { get; set; }

    public virtual DateTime UpdatedAt { get; set; }
    public virtual User UpdatedBy { get; set; }

    public virtual DateTime? PublishedAt { get; set; }
    public virtual User PublishedBy { get; set; }

    public PageVersion()
      : base()
    {
      TextFragments = new List<TextFragment>();
    }
  }
}
