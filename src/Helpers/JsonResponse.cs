/*
 * Holds a status, message, target and data payload for a JSON reply.
 */
using System.Web;

namespace LorsaFen.App.Helpers
{
  public class JsonResponse
  {
    public string Status { get; set; }
    public string Message { get; set; }
    public string To { get; set; }
    public object Data { get; set; }
  }
}
