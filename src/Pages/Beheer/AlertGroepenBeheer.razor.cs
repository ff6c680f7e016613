namespace RennoLia.Client.Pages.Beheer
{
    public partial class AlertGroepenBeheer : AlertGroepenBeheerBase
    {

    }
}
