/*
 * Renders a fixed, parameterless section of six feature cards as one raw HTML block. Because
 * nothing in it depends on state, its output is identical on every render.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace RennoLia.Client.Shared;

public partial class AATopics : ComponentBase
{
	/// <summary>
	/// Has no state or lifecycle overrides; the whole tree is a single markup frame at sequence 0.
	/// </summary>
	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		// AddMarkupContent inserts the string as HTML without encoding, so any edit must stay
		// valid markup. The cards' data-wow-delay values rise by 0.3s from 0.3 to 1.8, so the six
		// cards animate in one after another. With col-lg-4 and col-md-6 they lay out as two rows
		// of three on large screens and three rows of two on medium ones.
		builder.AddMarkupContent(0,
			"<section id=\"services\" class=\"section-padding\"><div class=\"container\">" +
			"<div class=\"section-header text-center\"><h2 class=\"section-title wow fadeInDown\" data-wow-delay=\"0.3s\">LanneVik! Platform</h2>\r\n" +
			"        <div class=\"shape wow fadeInDown\" data-wow-delay=\"0.3s\"></div></div>\r\n" +
			"    <div class=\"row\">" +
			"<div class=\"col-md-6 col-lg-4 col-xs-12\"><div class=\"services-item wow fadeInRight\" data-wow-delay=\"0.3s\"><div class=\"icon\"><i class=\"fa fa-institution fa-4x fa-fw\"></i></div>\r\n" +
			"            <div class=\"services-content\"><h3>Georganiseerd en gestructureerd</h3>\r\n" +
			"            <p>Veiligheid is niet alleen de verantwoordelijkheid van de politie en gemeente. LanneVik! biedt een georganiseerde, gestructureerde en gecontroleerde platform voor burgers om hun verantwoordelijkheid te nemen.</p></div></div></div>\r\n" +
			"        \r\n" +
			"        <div class=\"col-md-6 col-lg-4 col-xs-12\"><div class=\"services-item wow fadeInRight\" data-wow-delay=\"0.6s\"><div class=\"icon\"><i class=\"fa fa-group fa-4x fa-fw\"></i></div>\r\n" +
			"            <div class=\"services-content\"><h3>Van de burgers, voor de burgers</h3>\r\n" +
			"            <p>Belangrijk is te weten dat de digitale buurt groepen en socialmedia kanalen beheerd worden door wjik inwoners en niet door mensen vanuit de gemeente of politie. Deelname aan een wijk alert initiatief is wel gebonden aan spelregels.</p></div></div></div>\r\n" +
			"        \r\n" +
			"        <div class=\"col-md-6 col-lg-4 col-xs-12\"><div class=\"services-item wow fadeInRight\" data-wow-delay=\"0.9s\"><div class=\"icon\"><i class=\"fa fa-handshake-o fa-4x fa-fw\"></i></div>\r\n" +
			"            <div class=\"services-content\"><h3>Samenwerking</h3>\r\n" +
			"            <p>LanneVik! werk samen met Politie en Gemeente voor een veiliger buurt. Waar/wanneer nodig worden informatieberichten aan de Politie en/of autoriteiten doorgegeven.</p></div></div></div>\r\n" +
			"        \r\n" +
			"        <div class=\"col-md-6 col-lg-4 col-xs-12\"><div class=\"services-item wow fadeInRight\" data-wow-delay=\"1.2s\"><div class=\"icon\"><i class=\"fa fa-bullhorn fa-4x fa-fw\" aria-hidden=\"true\"></i></div>\r\n" +
			"            <div class=\"services-content\"><h3>Communicatie</h3>\r\n" +
			"            <p>Diverse middelen zoals WhatsApp, Facebook, Twitter en Mail voor de gemeente en politie om informatie van en naar de buurtbewoners te verspreiden.</p></div></div></div>\r\n" +
			"        \r\n" +
			"        <div class=\"col-md-6 col-lg-4 col-xs-12\"><div class=\"services-item wow fadeInRight\" data-wow-delay=\"1.5s\"><div class=\"icon\"><i class=\"fa fa-thumbs-o-up fa-4x fa-fw\"></i></div>\r\n" +
			"            <div class=\"services-content\"><h3>Socialmedia</h3>\r\n" +
			"            <p>Koppelingen met diverse grote social media kanalen voor het delen van informatie en voeren van discussies rondom veiligheid in de wijk.</p></div></div></div>\r\n" +
			"        \r\n" +
			"        <div class=\"col-md-6 col-lg-4 col-xs-12\"><div class=\"services-item wow fadeInRight\" data-wow-delay=\"1.8s\"><div class=\"icon\"><i class=\"fa fa-laptop fa-4x fa-fw\"></i></div>\r\n" +
			"            <div class=\"services-content\"><h3>Website</h3>\r\n" +
			"            <p>Artikelen, tips en informatie t.b.v. LanneVik! en veilig wonen inclusief uitleg over deelname en spelregels. Voor deelnemers een eigen portaal met wijk en buurt gerelateerde informatie over criminaliteit enz.</p></div></div></div>" +
			"</div></div></section>");
	}
}
