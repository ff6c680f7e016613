/*
 * Element type of the list GetVermisteVolwassenen reads; it declares no properties.
 */
namespace RennoLia.Shared.VermisteVolwassenen
{
    public class Vermist
    {
    }
}
