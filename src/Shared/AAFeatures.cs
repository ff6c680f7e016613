/*
 * Renders the static section that describes the platform's communication channels, with live group
 * and district counts placed inside the first card. BuildRenderTree creates the outer section,
 * container and row as real elements and fills them mostly with prebuilt HTML constants.
 * OnInitializedAsync loads the figures from the injected data service and copies them into string
 * fields. Because the load is awaited, the first render shows the counts as empty text, and the
 * render the framework runs when initialization completes shows the numbers. The markup constants
 * must keep their own tags balanced because they are inserted raw between elements the builder
 * creates.
 */
using RennoLia.Shared;
using RennoLia.Shared.Services;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace RennoLia.Client.Shared
{
    public class AAFeatures : ComponentBase
    {
        /// <summary>
        /// Inserted as-is with AddMarkupContent, so its tags must be complete on their own; the
        /// heading id gives in-page links a target.
        /// </summary>
        private const string HeaderMarkup =
            @"<div class=""section-header text-center""><h2 id=""aboutaa"" class=""section-title wow fadeInDown"" data-wow-delay=""0.3s"">Hoe werkt LanneVik!?</h2>
        <div class=""shape wow fadeInDown"" data-wow-delay=""0.3s""></div></div>
    ";

        private const string IntroMarkup =
            @"<div>LanneVik! heeft als doel de inwoners van Assen een digitale platform te bieden om op eigen initiatief de veiligheid in de buurt te verhogen. Hiervoor maken we gebruik van diverse social media kanalen. Hieronder een overzicht van welke kanalen we gebruiken en voor welke type informatie of berichten die bedoeld zijn.</div>
    ";

        /// <summary>
        /// Starts mid-sentence because it is appended directly after the district count inside the
        /// same paragraph; moving it anywhere else breaks the sentence.
        /// </summary>
        private const string WhatsAppMarkup =
            @" wijken. 
                        De WhatsApp buurtgroepen zijn bedoeld voor het plaatsen van berichten als er op dat moment 
                        <ul class=""fa-ul""><li><i class=""fa fa-check fa-fw""></i> <strong>verdacht gedrag</strong> te zien is </li>
                            <li><i class=""fa fa-check fa-fw""></i> of een dader op <strong>heterdaad</strong> wordt betrapt op een strafbaar feit of het voorbereiden daarvan</li>
                            <li><i class=""fa fa-check fa-fw""></i> of een levensgevaarlijke of noodsutuatie ontstaat</li></ul>
                        Zo zijn alle buurtbewoners direct op de hoogte en kan men <strong>met elkaar uitkijken maar let altijd eerst op uw eigen veiligheid</strong>. 
                        Ook meedoen via WhatsApp? Meld je dan aan via de <a href=""authentication/register"">registratie</a> link in het hoofdmenu.
                    ";

        /// <summary>
        /// Holds two complete card blocks. They are added inside the first column's inner wrapper
        /// after the first card closes, so they stack beneath it in the same column.
        /// </summary>
        private const string MailAndTwitterMarkup =
            @"

            <div class=""services-item wow fadeInRight"" data-wow-delay=""0.3s""><div class=""icon""><i class=""fa fa-envelope-o fa-4x fa-fw""></i></div>
                <div class=""services-content""><h4>E-mail</h4>
                    <div style=""text-align: left;""><p>Mail wordt gebruikt voor het verzenden van nieuwsbrieven en updates over 
                            <ul class=""fa-ul""><li><i class=""fa fa-check fa-fw""></i> het LanneVik! platform,</li>
                                <li><i class=""fa fa-check fa-fw""></i> verzoeken om informatie vanuit de Politie i.v.m. onderzoeken</li></ul>
                            We beperken de mail berichten tot alleen noodzakelijke berichtgeving. 
                            Je kunt mail berichtgeving ook zelf aan of uitzetten in je profiel.
                        </p></div></div></div>

            <div class=""services-item wow fadeInRight"" data-wow-delay=""0.3s""><div class=""icon""><i class=""fa-brands fa-x-twitter fa-4x fa-fw""></i></div>
                <div class=""services-content""><h4>Twitter</h4>
                    <div style=""text-align: left;""><p>Het LanneVik! wijk Twitter account is automatisch gekoppeld aan de wijk Facebook account. 
                            Dit wil zeggen alle berichten die op Facebook geplaatst worden zijn ook in Twitter zichtbaar. 
                            Ben je op Twitter actief en wil jij op de hoogte blijven? Volg ons dan op 
                            <a href=""https://twitter.com/example"">Twitter</a></p></div></div></div>";

        /// <summary>
        /// Unlike the other constants, this one carries a whole second column, including its
        /// opening wrapper divs and their closing tags. It must therefore be added as a sibling of
        /// the first column, inside the row.
        /// </summary>
        private const string SecondColumnMarkup =
            @"
        <div class=""col-lg-6 col-md-12 col-sm-12 col-xs-12""><div><div class=""services-item wow fadeInRight"" data-wow-delay=""0.3s""><div class=""icon""><i class=""fa fa-facebook fa-4x fa-fw""></i></div>
                <div class=""services-content""><h4>Facebook</h4>
                <div style=""text-align: left;""><p>Facebook is bedoeld voor het plaatsen van berichten waarvoor je op het moment van plaatsen de politie <strong>niet</strong> belt via 112. Je kunt daarbij denken aan:</p>
                    <ul class=""fa-ul""><li><i class=""fa fa-check fa-fw""></i> getuigenoproepen,</li>
                        <li><i class=""fa fa-check fa-fw""></i> waarschuwingen,</li>
                        <li><i class=""fa fa-check fa-fw""></i> berichten en foto's over gevonden of vermiste voorwerpen en/of huisdieren.</li></ul>
                    <p>Één van de grote voordelen van het plaatsen van berichten op Facebook, dat hiermee een veel 
                        groter aantal deelnemers bereikt wordt. Meer weten? Kijk dan op onze 
                        <a href=""https://www.facebook.com/example/"">Facebook</a> pagina.</p></div></div></div>

            <div class=""services-item wow fadeInRight"" data-wow-delay=""0.3s""><div class=""icon""><i class=""fa fa-globe fa-4x fa-fw""></i></div>
                <div class=""services-content""><h4>Website</h4>
                <div style=""text-align: left;""><p>Via de LanneVik! website is het mogelijk om actuele informatie vanuit de Politie en gemeente Assen te zien: 
                    <ul class=""fa-ul""><li><i class=""fa fa-check fa-fw""></i> nieuwsberichten,</li>
                        <li><i class=""fa fa-check fa-fw""></i> vermissingen,</li>
                        <li><i class=""fa fa-check fa-fw""></i> gezochte personen,</li>
                        <li><i class=""fa fa-check fa-fw""></i> hulp gezocht bij dossiers</li>
                        <li><i class=""fa fa-check fa-fw""></i> info over criminaliteit in de wijk/buurt</li>
                        <li><i class=""fa fa-check fa-fw""></i> trends en cijfers in een eigen portaal</li></ul>
                    Meer weten? Dit kan via de hoofdmenu en dan <a href=""berichten"">Berichten</a></p></div></div></div>

            <div class=""services-item wow fadeInRight"" data-wow-delay=""0.3s""><div class=""icon""><i class=""fa fa-eye fa-4x fa-fw""></i></div>
                <div class=""services-content""><h4>S.A.A.R.</h4>
                <div style=""text-align: left;""><p>Voor alle berichtgeving hanteren wij de S.A.A.R. werkwijze. Deze is ooit in Ede bedacht door 
                        politie en burger en betekent het volgende:
                        <ul class=""fa-ul""><li><i class=""fa fa-check fa-fw""></i> <strong>S</strong>ignaleer: Verdacht gedrag of heterdaad. Let altijd op het gedrag van een persoon, wat normaal is in de buurt en het tijdstip. Een ‘onderbuikgevoel’ is ook een grote aanwijzing.</li> 
                            <li><i class=""fa fa-check fa-fw""></i> <strong>A</strong>larmeer: Signaleert u een verdachte situatie? Bel altijd eerst 112. Laat weten dat u in een WhatsApp groep zit in het kader van buurtpreventie.</li>
                            <li><i class=""fa fa-check fa-fw""></i> <strong>A</strong>pp: Nadat u 112 gebeld heeft stuurt u een WhatsApp bericht in uw buurt groep met een beschrijving van de situatie en vermeld ook dat de politie gealarmeerd is.</li>
                            <li><i class=""fa fa-check fa-fw""></i> <strong>R</strong>eageer: <strong>Uw eigen veiligheid staat altijd voorop.</strong> Indien mogelijk benader de situatie met buurtgenoten en spreek de persoon aan. </li></ul></p></div></div></div></div></div>";

        /// <summary>
        /// Set by dependency injection before initialization runs. The nullable type only reflects
        /// that the property is assigned after construction, and the code dereferences it with the
        /// null-forgiving operator.
        /// </summary>
        [Inject]
        AADataService? AADataService { get; set; }

        /// <summary>
        /// Holds the last result from the data service; only the strings converted from it are
        /// rendered.
        /// </summary>
        AAData? aad;

        /// <summary>
        /// The display strings start empty so the first render, which can happen before the data
        /// arrives, prints nothing in place of a number.
        /// </summary>
        string dnCount = "";
        string fbCount = "";
        string wgCount = "";
        string wkCount = "";

        /// <summary>
        /// Builds section &gt; container &gt; (header, intro, row), where the row holds a first
        /// column made by the builder and the second column made only of markup. Sequence numbers
        /// are fixed literals so the diffing algorithm can match frames between renders. Each
        /// OpenElement needs a matching CloseElement, applied in reverse order.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "section");
            builder.AddAttribute(1, "id", "features");
            builder.AddAttribute(2, "class", "section-padding");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "container");
            builder.AddMarkupContent(5, HeaderMarkup);
            builder.AddMarkupContent(6, IntroMarkup);
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "row");

            builder.OpenElement(9, "div");
            builder.AddAttribute(10, "class", "col-lg-6 col-md-12 col-sm-12 col-xs-12");
            builder.OpenElement(11, "div");
            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "services-item wow fadeInRight");
            builder.AddAttribute(14, "data-wow-delay", "0.3s");
            // The icon is static, so it is added as one markup frame rather than as separate
            // elements.
            builder.AddMarkupContent(15, "<div class=\"icon\"><i class=\"fa fa-whatsapp fa-4x fa-fw\"></i></div>");
            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "services-content");
            builder.AddMarkupContent(18, "<h4>WhatsApp</h4>");
            builder.OpenElement(19, "div");
            builder.AddAttribute(20, "style", "text-align: left;");
            builder.OpenElement(21, "p");
            // The paragraph is assembled from four text frames and one markup frame. With 12
            // groups and 5 districts it reads "... heeft 12 WhatsApp groepen verspreid over 5
            // wijken. ...". AddContent inserts the counts as escaped text, while the trailing
            // constant is parsed as HTML.
            builder.AddContent(22, "LanneVik! heeft ");
            builder.AddContent(23, wgCount);
            builder.AddContent(24, " WhatsApp groepen verspreid over ");
            builder.AddContent(25, wkCount);
            builder.AddMarkupContent(26, WhatsAppMarkup);
            // Closes, in order, the paragraph, the left-aligned div, the content div and the card
            // div. The column's inner wrapper stays open so the next cards land inside it.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(27, MailAndTwitterMarkup);
            // Closes the inner wrapper and then the first column.
            builder.CloseElement();
            builder.CloseElement();

            builder.AddMarkupContent(28, SecondColumnMarkup);
            // Closes the row, the container and the section; the second column's own closing tags
            // come from its markup constant, not from these calls.
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Awaits the service, then converts each count with ToString. GetAAData must return a
        /// non-null object, because the null-forgiving operators only silence compiler warnings; a
        /// null result throws a NullReferenceException on the first count read.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            aad = await AADataService!.GetAAData();
            dnCount = aad!.deelnemersCount.ToString();
            wgCount = aad!.wagroepenCount.ToString();
            fbCount = aad!.fbgroepenCount.ToString();
            wkCount = aad!.wijkenCount.ToString();
        }
    }
}
