/*
 * Moves a node in the page tree using a posted JSON "data" field that names the node and one
 * target: a node to go before, after, or inside. The targets are checked in that order, and only
 * the first one present is used. For before or after, the target's parent is loaded with its
 * children and the node is attached to it if it is not already a child. All siblings are then
 * renumbered from 1 in Position order, with the node placed next to the target. Each branch
 * commits in its own transaction.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Services;
using System.Web.SessionState;
using LorsaFen.App.Models;
using LorsaFen.App.Models.Dtos;
using LorsaFen.App.Models.Mappings;
using NHibernate;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using NHibernate.Criterion;

namespace LorsaFen.App.Api.Nodes
{
	[WebService(Namespace = "http://tempuri.org/")]
	[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]

	public class Move : Helpers.CmsHttpHandler, IHttpHandler, IReadOnlySessionState
	{

		public void ProcessRequest(HttpContext context)
		{
			var settings = new JsonSerializerSettings()
			{
				ContractResolver = new CamelCasePropertyNamesContractResolver()
			};
			var data = JsonConvert.DeserializeObject<MoveNodeDto>(context.Request.Form["data"], settings);

			var node = DbSession.Get<Node>(data.MoveNodeId);

			if (data.BeforeNodeId != null)
			{
				using (var tx = DbSession.BeginTransaction())
				{
					var before = DbSession.Get<Node>(data.BeforeNodeId);
					var parent = DbSession.CreateCriteria<PageNode>().Add(Restrictions.Eq("NodeId", before.Parent.NodeId)).SetFetchMode("Children", FetchMode.Eager).UniqueResult<PageNode>();

					var position = 1;
					if (!parent.Children.Contains(node))
					{
						parent.Children.Add(node);
						node.Parent = parent;
					}
					// Example: A(1), B(2), C(3), moving C before B. A gets 1, C gets 2 at B, B
					// gets 3, and C is skipped in its old slot so it is numbered only once.
					foreach (var child in parent.Children.OrderBy(n => n.Position))
					{
						if (child == before)
						{
							node.Position = position;
							position++;
						}
						if (child == node) continue;
						child.Position = position;
						position++;
					}
					DbSession.Save(parent);
					tx.Commit();
				}
			}
			else if (data.AfterNodeId != null)
			{
				using (var tx = DbSession.BeginTransaction())
				{
					var after = DbSession.Get<Node>(data.AfterNodeId);
					var parent = DbSession.CreateCriteria<PageNode>().Add(Restrictions.Eq("NodeId", after.Parent.NodeId)).SetFetchMode("Children", FetchMode.Eager).UniqueResult<PageNode>();

					var position = 1;
					if (!parent.Children.Contains(node))
					{
						parent.Children.Add(node);
						node.Parent = parent;
					}
					// Example: A(1), B(2), C(3), moving A after B. A is skipped, B gets 1, A gets
					// 2 right after B, and C gets 3.
					foreach (var child in parent.Children.OrderBy(n => n.Position))
					{
						if (child == node) continue;
						child.Position = position;
						position++;
						if (child == after)
						{
							node.Position = position;
							position++;
						}
					}
					DbSession.Save(parent);
					tx.Commit();
				}
			}
			else if (data.InsideNodeId != null)
			{
				using (var tx = DbSession.BeginTransaction())
				{
					var inside = DbSession.Get<Node>(data.InsideNodeId);
					// Only a PageNode takes children; for any other target the node is not
					// attached, though the save and commit still run.
					if (inside is PageNode)
					{
						(inside as PageNode).Children.Add(node);
						node.Parent = inside as PageNode;
					}
					DbSession.Save(inside);
					tx.Commit();
				}
			}
		}

		public bool IsReusable
		{
			get
			{
				return false;
			}
		}
	}
}
