<%@ Control Language="C#" AutoEventWireup="false" Inherits="LorsaFen.App.Controls.Calendar" %>
<div id="calendar" data-calendar-id="<%= CurrentCalendar.CalendarId %>" data-web-root="<%= GetWebRoot() %>">
    <h3><%= HttpUtility.HtmlEncode(CurrentCalendar.Title) %></h3>
    <p><a href="javascript:;" id="calendar-previous">Previous month</a> <span id="calendar-month"></span> <a href="javascript:;" id="calendar-next">Next month</a></p>
    <ul id="calendar-events"></ul>
    <% if (CanEdit) { %>
    <div id="calendar-form">
        <input type="hidden" id="event-id" value="0" />
        <p>Title: <input type="text" id="event-title" /></p>
        <p>From: <input type="datetime-local" id="event-from" /> To: <input type="datetime-local" id="event-to" /></p>
        <p>All day: <input type="checkbox" id="event-all-day" /></p>
        <p>Description: <textarea id="event-description"></textarea></p>
        <button type="button" id="event-save">Save event</button> <button type="button" id="event-new">New event</button>
    </div>
    <% } %>
</div>
<script type="text/javascript">
    (function () {
        var calendar = document.getElementById("calendar");
        var calendarId = parseInt(calendar.getAttribute("data-calendar-id"), 10);
        var webRoot = calendar.getAttribute("data-web-root");
        var canEdit = document.getElementById("calendar-form") !== null;
        var month = new Date();
        month = new Date(month.getFullYear(), month.getMonth(), 1);

        function field(id) { return document.getElementById(id); }
        function seconds(date) { return Math.floor(date.getTime() / 1000); }
        function localInput(unix) {
            var date = new Date(unix * 1000);
            return new Date(date.getTime() - date.getTimezoneOffset() * 60000).toISOString().slice(0, 16);
        }
        function send(url, event) {
            var request = new XMLHttpRequest();
            request.open("POST", webRoot + url);
            request.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
            request.onload = load;
            request.send("event=" + encodeURIComponent(JSON.stringify(event)));
        }
        function fill(event) {
            field("event-id").value = event.id;
            field("event-title").value = event.title;
            field("event-from").value = localInput(event.start);
            field("event-to").value = localInput(event.end);
            field("event-all-day").checked = event.allDay;
            field("event-description").value = event.description || "";
        }
        function button(item, text, click) {
            var link = document.createElement("a");
            link.href = "javascript:;";
            link.textContent = " [" + text + "]";
            link.onclick = click;
            item.appendChild(link);
        }
        function load() {
            var end = new Date(month.getFullYear(), month.getMonth() + 1, 1);
            field("calendar-month").textContent = month.toLocaleDateString(undefined, { year: "numeric", month: "long" });
            var request = new XMLHttpRequest();
            request.open("GET", webRoot + "/Api/CalendarEvents/List.ashx?start=" + seconds(month) + "&end=" + seconds(end));
            request.onload = function () {
                var list = field("calendar-events");
                list.innerHTML = "";
                JSON.parse(request.responseText).filter(function (event) { return event.calendarId === calendarId; }).forEach(function (event) {
                    var item = document.createElement("li");
                    var from = new Date(event.start * 1000), to = new Date(event.end * 1000);
                    item.textContent = (event.allDay ? from.toLocaleDateString() + " - " + to.toLocaleDateString() : from.toLocaleString() + " - " + to.toLocaleString())
                        + ": " + event.title + (event.description ? " (" + event.description + ")" : "");
                    if (canEdit) {
                        button(item, "Edit", function () { fill(event); });
                        button(item, "Delete", function () { send("/Api/CalendarEvents/Delete.ashx", { id: event.id }); });
                    }
                    list.appendChild(item);
                });
            };
            request.send();
        }

        field("calendar-previous").onclick = function () { month = new Date(month.getFullYear(), month.getMonth() - 1, 1); load(); };
        field("calendar-next").onclick = function () { month = new Date(month.getFullYear(), month.getMonth() + 1, 1); load(); };
        if (canEdit) {
            field("event-new").onclick = function () { fill({ id: 0, title: "", start: seconds(new Date()), end: seconds(new Date()), allDay: false }); };
            field("event-save").onclick = function () {
                send("/Api/CalendarEvents/Persist.asmx", {
                    id: parseInt(field("event-id").value, 10), calendarId: calendarId, title: field("event-title").value,
                    start: seconds(new Date(field("event-from").value)), end: seconds(new Date(field("event-to").value)),
                    allDay: field("event-all-day").checked, description: field("event-description").value
                });
            };
        }
        load();
    })();
</script>
