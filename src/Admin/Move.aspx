<%@ Page Language="C#" AutoEventWireup="false" MasterPageFile="~/Site.master" Inherits="LorsaFen.App.Admin.Move" %>
<%@ Register TagPrefix="cms" TagName="LeftNavigation" Src="~/Controls/LeftNavigation.ascx" %>
<asp:Content ContentPlaceHolderID="HeadContent" runat="server">
    <style>
        #move-tree a.move:after { content: "[move]"; }
        #move-tree a.above:after { content: "[above]"; }
        #move-tree a.below:after { content: "[below]"; }
        #move-tree a.inside:after { content: "[inside]"; }
    </style>
</asp:Content>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <cms:LeftNavigation ID="leftNavigationEdit" runat="server" />
    <h1>Move pages</h1>
    <p>Pick a page's [move], then where it goes: [above], [below] or [inside] another page.</p>
    <div id="move-tree"><asp:Literal ID="ltrNodes" runat="server" /></div>
    <script type="text/javascript">
        (function () {
            var moving = null;
            var targets = { above: "beforeNodeId", below: "afterNodeId", inside: "insideNodeId" };
            document.getElementById("move-tree").addEventListener("click", function (e) {
                var link = e.target;
                if (link.tagName !== "A") return;
                var id = parseInt(link.parentNode.parentNode.parentNode.getAttribute("data-id"), 10);
                if (link.className === "move") { moving = id; return; }
                if (moving === null || !targets[link.className]) return;
                var data = { moveNodeId: moving };
                data[targets[link.className]] = id;
                var request = new XMLHttpRequest();
                request.open("POST", "<%= GetWebRoot() %>/Api/Nodes/Move.ashx");
                request.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
                request.onload = function () { location.reload(); };
                request.send("data=" + encodeURIComponent(JSON.stringify(data)));
            });
        })();
    </script>
</asp:Content>
