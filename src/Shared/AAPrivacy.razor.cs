/*
 * Serves a fixed privacy statement page as one prebuilt HTML block. The route attribute makes the
 * class a page of its own at /privacy, and BuildRenderTree writes the whole statement through a
 * single markup frame, so there is no state, no parameters and nothing to load. Changing the text
 * means editing the constant, which must stay well-formed HTML because it is inserted as raw
 * markup.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace RennoLia.Client.Shared
{
	/// <summary>
	/// The router matches this attribute, so navigating to /privacy renders the class as a page;
	/// the template has no route segments, so no values are taken from the URL.
	/// </summary>
	[Route("/privacy")]
	public class AAPrivacy : ComponentBase
	{
		/// <summary>
		/// The + joins are between constant strings, so the text is a single literal. It holds a
		/// section with a centred title and a shape div, then one card row with fourteen info-text
		/// blocks headed 1 to 14; block 4 carries two icon lists, ten numbered data items (4.1 to
		/// 4.10) and six purposes. The final line closes the block, the content, card, column and
		/// row divs, the container and the section, so a new block must go before that closing run.
		/// Line breaks and tabs do not change the layout, since HTML collapses runs of whitespace.
		/// </summary>
		private const string PrivacyMarkup =
			"<section id=\"services\" class=\"section-padding\"><div class=\"container\"><div class=\"section-header text-center\"><h2 class=\"section-title wow fadeInDown\" data-wow-delay=\"0.3s\"><i class=\"fa fa-user-circle fa-fw\"></i> Privacy verklaring</h2>\r\n" +
			"            <div class=\"shape wow fadeInDown\" data-wow-delay=\"0.3s\"></div></div>\r\n" +
			"\t\t\t<div class=\"row\"><div class=\"col-lg-12 col-md-12 col-xs-12 p-2\"><div class=\"team-item wow fadeInRight\" data-wow-delay=\"0.2s\"><div class=\"content p-2\"><div class=\"info-text\"><h3>1. Inleiding</h3>\r\n" +
			"\t\t\t\t\t\t\t<p>Deze privacyverklaring is van toepassing op alle persoonsgegevens die Wijkwacht! en haar websites (Noord-Wijkwacht!, Zuid-Wijkwacht!, Oost-Wijkwacht!, West-Wijkwacht!, Midden-Wijkwacht!, Haven-Wijkwacht!, Park-Wijkwacht!, Veld-Wijkwacht!, Bos-Wijkwacht! en Dorp-Wijkwacht!) verwerkt voor de hieronder genoemde doeleinden. Onder ‘persoonsgegevens’ verstaan wij: alle informatie waarmee jij als individu kan worden geïdentificeerd. Deze privacyverklaring beschrijft hoe wij jouw persoonsgegevens verwerken en beveiligen. Wij beschrijven duidelijk hoe wij zorgdragen voor jouw privacy.</p>\r\n" +
			"\t\t\t\t\t\t\t<p>Wijkwacht! neemt jouw privacy serieus en zal als verwerkingsverantwoordelijke passende technische en organisatorische maatregelen nemen om jouw persoonsgegevens te beveiligen tegen verlies of tegen enige andere vorm van onrechtmatige verwerking. Uitsluitend door ons geautoriseerde dienstverleners hebben toegang tot jouw persoonsgegevens.</p>\r\n" +
			"\t\t\t\t\t\t\t<p>Wanneer je persoonsgegevens via onze website(s), via registratie, email of op andere wijze aan ons verstrekt, erken je deze privacyverklaring te hebben gelezen en begrepen en verleen je ons toestemming om jouw persoonsgegevens te verwerken conform de in deze privacyverklaring beschreven wijze. </p>\r\n" +
			"\t\t\t\t\t\t\t<p>Wijkwacht! verstrekt jouw persoonsgegevens en informatie uitsluitend aan derden, die daarbij ofwel handelen uit hoofde van hun betreffende wettelijke verplichtingen ofwel zich contractueel hebben verplicht de persoonsgegevens te verwerken overeenkomstig deze privacyverklaring en de geldende privacy wet- en regelgeving.</p></div>\r\n" +
			"\t\t\t\t\t\t\t<div class=\"info-text\"><h3>2. Wie is Wijkwacht?</h3>\r\n" +
			"\t\t\t\t\t\t\t<p>Wijkwacht! is een initiatief van <a href=\"http://wijkveilig.example\" target=\"_blank\" rel=\"noopener noreferrer\">Stichting Wijkveilig Voorbeeld</a> met het belangrijkste doel het mogelijk maken van buurtpreventie in alle wijken van Voorbeeldstad door gebruik te maken van socialmedia middelen. Dat wil zeggen dat we zo proberen samen door middel van digitale buurtpreventie de wijken veiliger te maken. Dat doen we met een vaste werkwijze en spelregels en gebruiken we een aantal middelen zoals o.a. WhatsApp en Facebook.</p></div>\r\n" +
			"\t\t\t\t\t\t\t<div class=\"info-text\"><h3>3. Voor welke doeleinden verwerken wij persoonsgegevens?</h3>\r\n" +
			"\t\t\t\t\t\t\t<p>Wij verzamelen, verwerken en bewaren persoonsgegevens met als doel om het bieden van een laagdrempelig Platform voor de burger om, met behulp van WhatsApp, E-mail en Social media, de veiligheid in de eigen buurt te verhogen. Daarnaast willen we burgers ondersteunen bij het onderhouden van het Platform.</p></div>\r\n" +
			"\t\t\t\t\t\t\t<div class=\"info-text\"><h3>4. Welke persoonsgegevens verwerken wij – en hoe?</h3>\r\n" +
			"\t\t\t\t\t\t\t<p>Wanneer jij je aanmeldt op de websites van Wijkwacht! nemen wij de daarbij door jou verstrekte persoonsgegevens op in onze database, om deze te kunnen beheren en om contact met je op te kunnen nemen. Wanneer je e-mail of andere berichten naar ons verzendt, is het mogelijk dat we die berichten bewaren. Soms vragen wij je naar persoonlijke gegevens die voor de desbetreffende situatie relevant zijn. Dit maakt het mogelijk uw vragen te verwerken en je verzoeken te beantwoorden. Wij doen alle moeite jouw persoonsgegevens goed te beveiligen, maar de veiligheid van gegevens die via internet verzonden worden kan niet volledig gegarandeerd worden. Om gebruik te kunnen maken van de diensten die Wijkwacht! aanbiedt, wordt een persoonlijk profiel aangemaakt. Bij het aanmaken van dit persoonlijk profiel zijn een aantal persoonsgegevens noodzakelijk. Wijkwacht! verwerkt de door jou rechtstreeks aan ons verstrekte contactgegevens en informatie in het kader van het Wijkwacht! platform. Op deze manier kunnen wij jou koppelen aan je wijk buurtpreventie groepen en informeren over de veiligheid van je wijk, buurt of straat.</p>\r\n" +
			"\t\t\t\t\t\t\t<p>Hieronder vind je een overzicht van de persoonsgegevens die wij verwerken:<br>\r\n" +
			"\t\t\t\t\t\t\t<ul class=\"fa-ul mt-4 pb-4\"><li><i class=\"fa-li fa fa-check-circle pr-3\" aria-hidden=\"true\"></i>4.1 Voor- en achternaam</li>\r\n" +
			"\t\t\t\t\t\t\t\t<li><i class=\"fa-li fa fa-check-circle pr-3\" aria-hidden=\"true\"></i>4.2 Accountnaam</li>\r\n" +
			"\t\t\t\t\t\t\t\t<li><i class=\"fa-li fa fa-check-circle pr-3\" aria-hidden=\"true\"></i>4.3 Adresgegevens</li>\r\n" +
			"\t\t\t\t\t\t\t\t<li><i class=\"fa-li fa fa-check-circle pr-3\" aria-hidden=\"true\"></i>4.4 Telefoonnummer</li>\r\n" +
			"\t\t\t\t\t\t\t\t<li><i class=\"fa-li fa fa-check-circle pr-3\" aria-hidden=\"true\"></i>4.5 E-mailadres</li>\r\n" +
			"\t\t\t\t\t\t\t\t<li><i class=\"fa-li fa fa-check-circle pr-3\" aria-hidden=\"true\"></i>4.6 IP-adres</li>\r\n" +
			"\t\t\t\t\t\t\t\t<li><i class=\"fa-li fa fa-check-circle pr-3\" aria-hidden=\"true\"></i>4.7 Locatiegegevens</li>\r\n" +
			"\t\t\t\t\t\t\t\t<li><i class=\"fa-li fa fa-check-circle pr-3\" aria-hidden=\"true\"></i>4.8 Gegevens over jouw activiteiten op onze website</li>\r\n" +
			"\t\t\t\t\t\t\t\t<li><i class=\"fa-li fa fa-check-circle pr-3\" aria-hidden=\"true\"></i>4.9 Gegevens over jouw surfgedrag over verschillende de websites van Wijkwacht! heen</li>\r\n" +
			"\t\t\t\t\t\t\t\t<li><i class=\"fa-li fa fa-check-circle pr-3\" aria-hidden=\"true\"></i>4.10 Internetbrowser en apparaat type</li></ul></p>\r\n" +
			"\t\t\t\t\t\t\t<p>Wijkwacht! verwerkt jouw persoonsgegevens voor de volgende doelen:<br>\r\n" +
			"\t\t\t\t\t\t\t<ul class=\"fa-ul mt-4 pb-4\"><li><i class=\"fa-li fa fa-check-circle pr-3\" aria-hidden=\"true\"></i>Verzenden van onze nieuwsbrief en/of informatiefolder</li>\r\n" +
			"\t\t\t\t\t\t\t\t<li><i class=\"fa-li fa fa-check-circle pr-3\" aria-hidden=\"true\"></i>Verzenden van Wijkwacht! gerelateerde informatie en berichten</li>\r\n" +
			"\t\t\t\t\t\t\t\t<li><i class=\"fa-li fa fa-check-circle pr-3\" aria-hidden=\"true\"></i>Je te kunnen bellen of e-mailen indien dit nodig is om onze dienstverlening uit te kunnen voeren</li>\r\n" +
			"\t\t\t\t\t\t\t\t<li><i class=\"fa-li fa fa-check-circle pr-3\" aria-hidden=\"true\"></i>Je te informeren over wijzigingen van onze diensten</li>\r\n" +
			"\t\t\t\t\t\t\t\t<li><i class=\"fa-li fa fa-check-circle pr-3\" aria-hidden=\"true\"></i>Je de mogelijkheid te bieden een account aan te maken</li>\r\n" +
			"\t\t\t\t\t\t\t\t<li><i class=\"fa-li fa fa-check-circle pr-3\" aria-hidden=\"true\"></i>Wijkwacht! analyseert jouw gedrag op de website om daarmee de website te verbeteren en het aanbod van informatie en diensten af te stemmen op jouw voorkeuren.</li></ul></p></div>\r\n" +
			"\t\t\t\t\t\t\t<div class=\"info-text\"><h3>5. Bijzondere en/of gevoelige persoonsgegevens die wij verwerken</h3>\r\n" +
			"\t\t\t\t\t\t\t<p>Onze website en/of dienst verwerkt <strong><u>geen</u></strong> bijzondere en/of gevoelige persoonsgegevens zoals ras of etnische afkomst, politieke opvattingen, religieuze of levensbeschouwelijke overtuigingen, lidmaatschap van een vakbond, gegevens over gezondheid, seksueel gedrag of seksuele gerichtheid, genetische gegevens en/of biometrische gegevens.</p></div>\r\n" +
			"\t\t\t\t\t\t\t<div class=\"info-text\"><h3>6. Geautomatiseerde besluitvorming</h3>\r\n" +
			"\t\t\t\t\t\t\t<p>Wijkwacht! neemt niet op basis van geautomatiseerde verwerkingen besluiten over zaken die (aanzienlijke) gevolgen kunnen hebben voor personen. Het gaat hier om besluiten die worden genomen door computerprogramma's of -systemen, zonder dat daar een mens (bijvoorbeeld een vriwilliger van Wijkwacht!) tussen zit.</p></div>\r\n" +
			"\t\t\t\t\t\t\t<div class=\"info-text\"><h3>7. Hoe lang en waar bewaren wij jouw persoonsgegevens?</h3>\r\n" +
			"\t\t\t\t\t\t\t<p>Wijkwacht! bewaart jouw persoonsgegevens zo lang als nodig is in het in het kader van het verbeteren van buurtpreventie in jouw buurt, wijk of stad. Wij bewaren dus persoonsgegevens niet langer dan noodzakelijk is voor het doel waarvoor zij zijn verwerkt. Jouw gegevens worden opgeslagen op servers in een beveiligde omgeving waar enkel geautoriseerde medewerkers toegang toe hebben.</p></div>\r\n" +
			"\t\t\t\t\t\t\t<div class=\"info-text\"><h3>8. Hoe gebruiken wij automatisch gegenereerde informatie zoals cookies?</h3>\r\n" +
			"\t\t\t\t\t\t\t<p>Wijkwacht! maakt gebruik van cookies, pixel tracking en andere technieken om onze websites en diensten verder te verbeteren. Je kunt dit wanneer gewenst uitschakelen in je browserinstellingen. In cookies wordt informatie, zoals door jou aangegeven voorkeuren, opgeslagen op jouw apparaat. Dankzij cookies hoef je bijvoorbeeld niet steeds dezelfde informatie in te voeren. Pixel tracking zorgt er voor dat wij kunnen zien via welk kanaal iemand bij op onze site is gekomen. Bij het gebruik van andere technieken kun je bijvoorbeeld denken aan de diensten van Google Analytics en Indeed, om het gebruik van onze websites te analyseren.</p></div>\r\n" +
			"\t\t\t\t\t\t\t<div class=\"info-text\"><h3>9. Wanneer verstrekken wij jouw persoonsgegevens aan derden?</h3>\r\n" +
			"\t\t\t\t\t\t\t<p>Wijkwacht! zal jouw persoonsgegevens niet aan derde partijen verstrekken voor direct marketing doeleinden (bijvoorbeeld voor het toezenden van reclame).<br>Wijkwacht! kan jouw (persoons)gegevens ook aan derden verstrekken indien wij daartoe op basis van wettelijke bepalingen gehouden zijn, wij daartoe genoodzaakt zijn als gevolg van een rechtszaak of in het geval wij dat noodzakelijk achten ter bescherming van onze eigen rechten. Indien wij persoonsgegevens aan derden verstrekken spannen wij ons ertoe in dat deze derden jouw persoonsgegevens zullen verwerken in overeenstemming met deze privacyverklaring en voor het overige de vertrouwelijkheid, integriteit en beschikbaarheid van jouw persoonsgegevens waarborgen.</p>\r\n" +
			"\t\t\t\t\t\t\t<p>Bij jouw eerste bezoek aan onze website hebben wij je al geïnformeerd over deze cookies en hebben we je toestemming gevraagd voor het plaatsen ervan.</p>\r\n" +
			"\t\t\t\t\t\t\t<p>Je kunt je afmelden voor cookies door je internetbrowser zo in te stellen dat deze geen cookies meer opslaat. Daarnaast kun je ook alle informatie die eerder is opgeslagen via de instellingen van je browser verwijderen.</p></div>\r\n" +
			"\t\t\t\t\t\t\t<div class=\"info-text\"><h3>10. Hoe heb jij inzage in jouw (persoons)gegevens, hoe kan jij deze aanpassen of verwijderen?</h3>\r\n" +
			"\t\t\t\t\t\t\t<p>Je hebt het recht om je persoonsgegevens in te zien, te corrigeren of te verwijderen. Dit kun je zelf doen via de persoonlijke instellingen van jouw account. Door in te loggen op het Wijkwacht! website en naar je profiel pagina te gaan (klik op je e-mail adres in het menu) kun je jouw gegevens inzien, wijzigen of laten verwijderen. Als jouw persoonsgegevens ook toegankelijk waren voor derden, zijn wij niet altijd in staat om jouw gegevens uit hun systemen te verwijderen. Je zult in dat geval deze partijen direct aan moeten spreken op verwijdering van de gegevens.</p>\r\n" +
			"\t\t\t\t\t\t\t<p>Daarnaast heb je het recht op gegevensoverdraagbaarheid. Dat betekent dat je bij ons een verzoek kan indienen om de persoonsgegevens die wij van jou beschikken in een computerbestand naar jou of een ander, door jou genoemde organisatie, te sturen. Wil je gebruik maken van je recht op bezwaar en/of recht op gegevensoverdraagbaarheid of heb je andere vragen/opmerkingen over de gegevensverwerking, stuur dan een gespecificeerd verzoek naar info@wijkwacht.example</p></div>\r\n" +
			"\t\t\t\t\t\t\t<div class=\"info-text\"><h3>11. Miniumum leeftijd</h3>\r\n" +
			"\t\t\t\t\t\t\t<p>Wijkwacht! heeft niet de intentie gegevens te verzamelen over websitebezoekers die jonger zijn dan 16 jaar. Tenzij ze toestemming hebben van ouders of voogd. We kunnen echter niet controleren of een bezoeker ouder dan 16 is. Wij raden ouders dan ook aan betrokken te zijn bij de online activiteiten van hun kinderen, om zo te voorkomen dat er gegevens over kinderen verzameld worden zonder ouderlijke toestemming. Als je er van overtuigd bent dat wij zonder die toestemming persoonlijke gegevens hebben verzameld over een minderjarige, neem dan contact met ons op, dan verwijderen wij deze informatie.</p></div>\r\n" +
			"\t\t\t\t\t\t\t<div class=\"info-text\"><h3>12. Deze Privacyverklaring kan worden gewijzigd</h3>\r\n" +
			"\t\t\t\t\t\t\t<p>Deze Privacyverklaring kan eenzijdig worden gewijzigd. Deze wijzigingen worden bekend gemaakt op de website. Wij raden aan om regelmatig onze website te checken.</p></div>\r\n" +
			"\t\t\t\t\t\t\t<div class=\"info-text\"><h3>13. Klachten of bezwaar over de verwerking van persoonsgegevens</h3>\r\n" +
			"\t\t\t\t\t\t\t<p>Wij verzoeken iedereen die van mening is dat wij bij de uitvoering van onze werkzaamheden in strijd handelen met de geldende wet- en regelgeving met betrekking tot de bescherming van persoonsgegevens, dat aan ons te laten weten via het mailadres  via de site contact pagina. Wij zullen daarop binnen redelijke termijn en in beginsel binnen een maand antwoorden.</p></div>\r\n" +
			"\t\t\t\t\t\t\t<div class=\"info-text\"><h3>14. Heb je nog vragen?</h3>\r\n" +
			"\t\t\t\t\t\t\t<p>Mocht je nog vragen hebben over deze Privacyverklaring dan kun je contact met ons opnemen via de site contact pagina.</p></div></div></div></div></div></div></section>";

		/// <summary>
		/// There is no initialisation or parameter handling, so every render emits the same single
		/// frame.
		/// </summary>
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// AddMarkupContent inserts the string as raw HTML without encoding, so its tags become
			// real elements. Because the one frame at sequence 0 always holds identical content,
			// later renders find nothing to change.
			builder.AddMarkupContent(0, PrivacyMarkup);
		}
	}
}
