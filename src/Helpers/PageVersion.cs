/*
 * Signature for handlers told that a page version has been saved.
 */
using LorsaFen.App.Models;

namespace LorsaFen.App.Helpers
{
    public delegate void VersionSavedHandler(object sender, PageVersion version);
}
