/*
 * Element type of the list PolDataService.GetGezochtPersonen reads from
 * api/poldata/gezochtpersonen.
 */
namespace RennoLia.Shared.Gezochtpersonen
{
    public class Opsporingsberichten
    {
    }
}
