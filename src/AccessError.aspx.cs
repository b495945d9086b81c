using LorsaFen.App.Helpers;

namespace LorsaFen.App
{
    public partial class AccessError : CmsPage
    {
    }
}
