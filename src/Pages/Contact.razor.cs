/*
 * Renders the contact section from one fixed HTML string: a heading, a form with name, email,
 * subject and message fields, and an embedded map. The component has no parameters, injected
 * services or state, so every render produces the same output, and nothing in this class reads the
 * form's fields.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace RennoLia.Client.Pages
{
    /// <summary>
    /// Tijdelijke contactpagina
    /// </summary>
    [Route("/contact")]
    public class Contact : ComponentBase
    {
        /// <summary>
        /// The line breaks and indentation inside the string stay in the output as whitespace. The
        /// form's fields carry their ids, required and data-error attributes in the markup itself,
        /// and this class attaches no handlers or bindings to them, so any change to the form is
        /// made by editing this string.
        /// </summary>
        private const string ContactMarkup = "<section id=\"contact\" class=\"section-padding bg-gray\"><div class=\"container\"><div class=\"section-header text-center\"><h2 class=\"section-title wow fadeInDown\" data-wow-delay=\"0.3s\">Countact Us</h2>\r\n            <div class=\"shape wow fadeInDown\" data-wow-delay=\"0.3s\"></div></div>\r\n        <div class=\"row contact-form-area wow fadeInUp\" data-wow-delay=\"0.3s\"><div class=\"col-lg-7 col-md-12 col-sm-12\"><div class=\"contact-block\"><form id=\"contactForm\"><div class=\"row\"><div class=\"col-md-6\"><div class=\"form-group\"><input type=\"text\" class=\"form-control\" id=\"name\" name=\"name\" placeholder=\"Name\" required data-error=\"Please enter your name\">\r\n                        <div class=\"help-block with-errors\"></div></div></div>\r\n                    <div class=\"col-md-6\"><div class=\"form-group\"><input type=\"text\" placeholder=\"Email\" id=\"email\" class=\"form-control\" name=\"email\" required data-error=\"Please enter your email\">\r\n                        <div class=\"help-block with-errors\"></div></div></div>\r\n                    <div class=\"col-md-12\"><div class=\"form-group\"><input type=\"text\" placeholder=\"Subject\" id=\"msg_subject\" class=\"form-control\" required data-error=\"Please enter your subject\">\r\n                        <div class=\"help-block with-errors\"></div></div></div>\r\n                    <div class=\"col-md-12\"><div class=\"form-group\"><textarea class=\"form-control\" id=\"message\" placeholder=\"Your Message\" rows=\"7\" data-error=\"Write your message\" required></textarea>\r\n                        <div class=\"help-block with-errors\"></div></div>\r\n                    <div class=\"submit-button text-left\"><button class=\"btn btn-common\" id=\"form-submit\" type=\"submit\">Send Message</button>\r\n                        <div id=\"msgSubmit\" class=\"h3 text-center hidden\"></div> \r\n                        <div class=\"clearfix\"></div></div></div></div></form></div></div>\r\n            <div class=\"col-lg-5 col-md-12 col-xs-12\"><div class=\"map\"><object style=\"border:0; height: 280px; width: 100%;\" data=\"https://www.google.com/maps/embed?pb=!1m18!1m12!1m3!1d34015.943594576835!2d-106.43242624069771!3d31.677719472407432!2m3!1f0!2f0!3f0!3m2!1i1024!2i768!4f13.1!3m3!1m2!1s0x86e75d90e99d597b%3A0x6cd3eb9a9fcd23f1!2sCourtyard+by+Marriott+Ciudad+Juarez!5e0!3m2!1sen!2sbd!4v1533791187584\"></object></div></div></div></div></section>";

        /// <summary>
        /// Opbouw van de statische contactpagina
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // AddMarkupContent inserts the string as raw HTML in a single frame, without encoding,
            // so the constant must stay well-formed HTML; because the string never changes, later
            // renders find nothing to update in this frame.
            builder.AddMarkupContent(0, ContactMarkup);
        }
    }
}
