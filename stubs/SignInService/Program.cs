// Stand-in for the corporate AuthenticationService (SOAP), which can't be had here. It listens on
// 127.0.0.1 only and answers Authenticate true when the HTTP Basic credentials that the WSE
// replacement sends match a line "login password" of users.txt, false otherwise.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

var prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:8091/";
var usersFile = Path.Combine(AppContext.BaseDirectory, "users.txt");
var users = File.ReadAllLines(usersFile)
    .Where(line => line.Trim().Length > 0 && !line.StartsWith("#"))
    .Select(line => line.Trim().Split(' ', 2))
    .ToDictionary(parts => parts[0], parts => parts[1], StringComparer.OrdinalIgnoreCase);

var listener = new HttpListener();
listener.Prefixes.Add(prefix);
listener.Start();
Console.WriteLine("Sign-in stand-in listening on " + prefix);

while (true)
{
    var context = listener.GetContext();
    var accepted = false;
    var header = context.Request.Headers["Authorization"];
    if (header != null && header.StartsWith("Basic "))
    {
        var credentials = Encoding.UTF8.GetString(Convert.FromBase64String(header.Substring(6))).Split(':', 2);
        accepted = credentials.Length == 2 && users.TryGetValue(credentials[0], out var password) && password == credentials[1];
    }

    var body = "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
        + "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
        + "<AuthenticateResponse xmlns=\"http://corpnet.example/services/employee/Authentication/\">"
        + "<AuthenticateResult>" + (accepted ? "true" : "false") + "</AuthenticateResult>"
        + "</AuthenticateResponse></soap:Body></soap:Envelope>";
    var bytes = Encoding.UTF8.GetBytes(body);
    context.Response.ContentType = "text/xml; charset=utf-8";
    context.Response.ContentLength64 = bytes.Length;
    context.Response.OutputStream.Write(bytes, 0, bytes.Length);
    context.Response.Close();
}
