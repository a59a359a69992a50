/*
 * Declares a contract for types holding a readable and replaceable zone reference.
 */
namespace Contam_Results_Viewer
{
    interface IZonePointer
    {
        ContamBase.nsIcons.Zone Zone { get; set; }
    }
}
