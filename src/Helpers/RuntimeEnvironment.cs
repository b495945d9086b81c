/*
 * The stage the application runs in: development, testing or production.
 */
namespace LorsaFen.App.Helpers
{
    public enum RuntimeEnvironment
    {
        Development,
        Testing,
        Production
    }
}
