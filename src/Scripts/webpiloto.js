// Envia los campos de un formulario por POST y entrega la respuesta del controlador (el texto,
// o "error" cuando la accion falla) a la funcion alTerminar.
function enviar(formulario, url, alTerminar) {
    fetch(url, { method: 'POST', body: new URLSearchParams(new FormData(formulario)), credentials: 'same-origin' })
        .then(function (r) { return r.ok ? r.text() : 'error'; })
        .then(alTerminar);
}

// Llena un select con la lista JSON de url: valor y texto de cada opcion desde esos campos.
function llenarSelect(select, url, campoValor, campoTexto) {
    fetch(url, { credentials: 'same-origin' }).then(function (r) { return r.json(); }).then(function (lista) {
        lista.forEach(function (fila) {
            select.add(new Option(fila[campoTexto], fila[campoValor]));
        });
    });
}
