/*
 * Defines the persisted page tree. Node holds the fields every node shares: naming, navigation,
 * publishing and audit, plus a Parent link. PageNode adds subtitle and image settings, a version
 * list with a current version, a layout, a default page and children. Members are virtual, as
 * NHibernate's lazy-loading proxies require.
 */
using System;
using System.Collections.Generic;
using LorsaFen.App.Helpers;

namespace LorsaFen.App.Models
{
  public class Node : IHaveAuditInformation
  {
    public virtual int NodeId { get; set; }
    public virtual string NodeType { get; set; }
    public virtual PageNode Parent { get; set; }

    public virtual string Name { get; set; }
    public virtual string Title { get; set; }

    public virtual string FriendlyUrl { get; set; }

    public virtual bool ShowInNav { get; set; }
    public virtual bool Protected { get; set; }

    public virtual int Position { get; set; }

    public virtual bool Live { get; set; }
    /// <summary>
    /// The delete page clears Active rather than removing the row, so Active separates deleted
    /// nodes from live or unpublished ones.
    /// </summary>
    public virtual bool Active { get; set; }

    public virtual DateTime CreatedAt { get; set; }
    public virtual User CreatedBy { get; set; }

    public virtual DateTime UpdatedAt { get; set; }
    public virtual User UpdatedBy { get; set; }

    /// <summary>
    /// Walks every ancestor up to the root and is false as soon as one is not Live. A root node
    /// with no parent returns true, and the node's own Live flag is not checked.
    /// </summary>
    public virtual bool ParentsArePublished
    {
      get
      {
        for (var node = Parent; node != null; node = node.Parent)
        {
          if (!node.Live)
            return false;
        }

        return true;
      }
    }

    /// <summary>
    /// True as soon as any ancestor is Protected. The node's own Protected flag is not checked, so
    /// a root always returns false.
    /// </summary>
    public virtual bool HasProtectedParent
    {
      get
      {
        for (var node = Parent; node != null; node = node.Parent)
        {
          if (node.Protected)
            return true;
        }

        return false;
      }
    }
  }

  public class PageNode : Node
  {
    public virtual string Subtitle { get; set; }
    public virtual string ImageUrl { get; set; }
    public virtual string ImageCaption { get; set; }

    public virtual PageVersion CurrentPageVersion { get; set; }
    public virtual PageLayout PageLayout { get; set; }
    public virtual IList<PageVersion> Versions { get; set; }

    public virtual PageNode DefaultPage { get; set; }

    public virtual IList<Node> Children { get; set; }

    /// <summary>
    /// Children and Versions start empty so new pages can be added to without a null check.
    /// </summary>
    public PageNode()
      : base()
    {
      Children = new List<Node>();
      Versions = new List<PageVersion>();
    }
  }
}
