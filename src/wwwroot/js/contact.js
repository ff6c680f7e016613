// Stand-in for the page scripts (outside code the project doesn't have) that the contact page
// leaves its form to, finding the ids contactForm, form-submit and msgSubmit: on submit of
// #contactForm it posts the name, e-mail, subject and message to the stand-in server
// (api/contact), which keeps it and passes it to the admins' system log, and writes the outcome
// into #msgSubmit. Blazor renders the form after the page loads, so the listener sits on
// the document. The browser's own check of the required fields runs before the submit event.
document.addEventListener('submit', function (e) {
    var form = e.target;
    if (form.id !== 'contactForm') return;
    e.preventDefault();
    var out = document.getElementById('msgSubmit');
    var value = function (id) { return document.getElementById(id).value; };
    fetch('api/contact', {
        method: 'POST',
        headers: { 'Content-Type': 'application/json' },
        body: JSON.stringify({ name: value('name'), email: value('email'), subject: value('msg_subject'), message: value('message') })
    }).then(function (response) {
        if (!response.ok) throw new Error(response.status);
        form.reset();
        out.className = 'h3 text-center text-success';
        out.textContent = 'Uw bericht is verzonden.';
    }).catch(function () {
        out.className = 'h3 text-center text-danger';
        out.textContent = 'Uw bericht kon niet worden verzonden. Probeer het later nog eens.';
    });
});
