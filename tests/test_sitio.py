"""Jobs of WebPiloto checked through the running site (started by test.sh), as a browser reaches them."""
import base64
import email
import email.policy
import glob
import http.cookiejar
import json
import os
import subprocess
import urllib.error
import urllib.parse
import urllib.request

import pytest

SITIO = 'http://127.0.0.1:8080'
CORREOS = os.path.join(os.path.dirname(__file__), '..', '.run', 'correos')
PORTADA = '/PaginaPrincipal/paginaFront_2'


class SinRedireccion(urllib.request.HTTPRedirectHandler):
    def redirect_request(self, *datos):
        return None


def navegador():
    return urllib.request.build_opener(SinRedireccion, urllib.request.HTTPCookieProcessor(http.cookiejar.CookieJar()))


def pedir(nav, ruta, campos=None):
    """(codigo, texto, Location) de un GET, o de un POST de los campos."""
    cuerpo = urllib.parse.urlencode(campos).encode() if campos is not None else None
    try:
        with nav.open(SITIO + ruta, cuerpo) as r:
            return r.status, r.read().decode(), None
    except urllib.error.HTTPError as r:
        return r.code, r.read().decode(), r.headers.get('Location')


def texto(ruta, campos=None, nav=None):
    codigo, cuerpo, _ = pedir(nav or navegador(), ruta, campos)
    assert codigo == 200, cuerpo[:500]
    return cuerpo


def sql(consulta):
    return subprocess.run(['psql', '-tA', '-h', '127.0.0.1', '-U', 'empresa', 'empresa', '-c', consulta],
                          env=dict(os.environ, PGPASSWORD='empresa'), capture_output=True, text=True, check=True).stdout.strip()


def correo_enviado(accion):
    """El correo que llega al stand-in mientras corre accion: (mensaje, respuesta de accion)."""
    antes = set(glob.glob(os.path.join(CORREOS, '*.eml')))
    respuesta = accion()
    nuevos = set(glob.glob(os.path.join(CORREOS, '*.eml'))) - antes
    assert len(nuevos) == 1, respuesta
    with open(nuevos.pop(), 'rb') as f:
        return email.message_from_bytes(f.read(), policy=email.policy.default), respuesta


def redirige_a_portada(nav, ruta):
    codigo, _, destino = pedir(nav, ruta)
    return codigo == 302 and destino.endswith(PORTADA)


PAGO = {'nombre_cliente': 'Ana Pérez', 'correo': 'ana@cliente.example', 'dni': '12345678',
        'nro_operacion': '000987', 'tipo_servicio': 'Internet Hogar', 'distrito': 'Norte'}
PNG_1 = 'data:image/png;base64,' + base64.b64encode(b'\x89PNG imagen uno').decode()
PNG_2 = 'data:image/png;base64,' + base64.b64encode(b'\x89PNG imagen dos, otra').decode()


# Job 2 and the Seguridad filter of job 9
def test_paginas_simples_abren():
    for ruta in ['/Home/Index', '/PaginaPrincipal/Index2', '/PaginaPrincipal/pagina_restaurante',
                 '/PaginaPrincipal/paginaRestaurante_2', '/PaginaPrincipal/paginaFront', '/PaginaPrincipal/paginaIconos']:
        assert '<h1>%s</h1>' % ruta.split('/')[-1] in texto(ruta)


def test_area_privada_sin_sesion_redirige_a_portada():
    nav = navegador()
    assert redirige_a_portada(nav, '/MantenimientoImagen/Vista_MantImagenes')
    assert redirige_a_portada(nav, '/MantenimientoImagen/Index')


# Job 1, before any image is stored
def test_portada_muestra_imagenes_por_defecto():
    assert texto('/').count('src="../Imagen/imagenes_Front/red3.jpg"') == 2


# Jobs 3-5
def test_listar_planes_de_un_tipo():
    planes = json.loads(texto('/PaginaPrincipal/ListarPlanes?idtipo_plan=1'))
    assert [p['Plan_internet'] for p in planes] == ['Plan Basico', 'Plan Plus']
    assert planes[0]['Mensualidad'] == 59.90
    assert json.loads(texto('/PaginaPrincipal/ListarPlanes?idtipo_plan=99')) == []


def test_listar_tipo_servicio_en_ambos_controladores():
    for controlador in ['PaginaPrincipal', 'RegistroPago']:
        tipos = json.loads(texto('/%s/Listar_TipoServicio' % controlador))
        assert tipos == [{'id_tipo_plan': 1, 'tipo_plan': 'Internet Hogar'}, {'id_tipo_plan': 2, 'tipo_plan': 'Internet Empresa'}]


def test_listar_cobertura_solo_estado_1():
    for controlador in ['PaginaPrincipal', 'RegistroPago']:
        coberturas = json.loads(texto('/%s/Listar_Cobertura' % controlador))
        assert [c['cobertura'] for c in coberturas] == ['Centro', 'Norte', 'Sur']


# Jobs 7-10
@pytest.fixture(scope='module')
def usuario():
    datos = {'email': 'maria@cliente.example', 'contraseña': 'Clave-123'}
    assert texto('/PaginaPrincipal/guardarUsuarios', datos) == '1'
    return datos


def test_crear_usuario_guarda_hash_y_rechaza_correo_repetido(usuario):
    hash_clave = sql("SELECT \"contraseña\" || ' ' || \"HABILITADO\" FROM dbo.t_usuario WHERE email = 'maria@cliente.example'")
    assert hash_clave == 'D2DC0DF1988E3BF3447D7ABFB2499CDE1C89E8B0044FDA5DAEAF0F16C5245119 1'
    assert texto('/PaginaPrincipal/guardarUsuarios', usuario) == '2'


def ingresar(usuario, contra):
    nav = navegador()
    return nav, texto('/PaginaPrincipal/ValidarUsuario', {'usuario': usuario['email'], 'contra': contra}, nav)


def test_ingresar_abre_area_privada_con_el_correo(usuario):
    assert ingresar(usuario, 'otra-clave')[1] == '0'
    nav, respuesta = ingresar(usuario, 'Clave-123')
    assert respuesta == '1'
    assert '<b id="usuario">maria@cliente.example</b>' in texto('/MantenimientoImagen/Vista_MantImagenes', nav=nav)
    assert '<h1>Index</h1>' in texto('/MantenimientoImagen/Index', nav=nav)


def test_cerrar_sesion_y_portada_sacan_del_area_privada(usuario):
    nav = ingresar(usuario, 'Clave-123')[0]
    assert texto('/MantenimientoImagen/CerrarSesion_Usuario', nav=nav) == '1'
    assert redirige_a_portada(nav, '/MantenimientoImagen/Vista_MantImagenes')
    nav = ingresar(usuario, 'Clave-123')[0]
    texto('/', nav=nav)
    assert redirige_a_portada(nav, '/MantenimientoImagen/Vista_MantImagenes')


# Job 12 and job 1 with a stored image
def consultar_imagen(id_imagen):
    return json.loads(texto('/PaginaPrincipal/ConsultarImagenes?idImagen=%d' % id_imagen))


def test_guardar_actualizar_y_consultar_imagen():
    for foto in [PNG_1, PNG_2]:
        assert texto('/PaginaPrincipal/guardarImagenes',
                     {'idimagen_maestro': 1, 'nombre_imagen': 'portada', 'cadenaFoto': foto}) == '1'
        guardada = consultar_imagen(1)
        assert guardada[0]['cabezera_foto'] + ',' + guardada[0]['foto_1'] == foto
    portada = texto('/')
    assert 'id="foto1" src="%s"' % PNG_2 in portada
    assert 'id="foto2" src="../Imagen/imagenes_Front/red3.jpg"' in portada


def test_guardar_imagen_por_defecto_o_invalida_no_guarda():
    assert texto('/PaginaPrincipal/guardarImagenes', {'idimagen_maestro': 2, 'cadenaFoto': SITIO + '/Imagen/img35.jpg'}) == '3'
    assert texto('/PaginaPrincipal/guardarImagenes', {'idimagen_maestro': 2, 'cadenaFoto': 'sin-coma'}) == '0'
    assert consultar_imagen(2) == []


# Job 6
def test_correo_registro_pago():
    mensaje, respuesta = correo_enviado(lambda: texto('/RegistroPago/Enviar_Email', PAGO))
    assert respuesta == '1' and mensaje['To'] == 'pagos@empresa.example'
    assert mensaje.get_content().splitlines() == [
        'Cliente: Ana Pérez', 'Correo: ana@cliente.example', 'Dni: 12345678', 'Nº Operacion: 000987',
        'Cobertura: Norte', 'Tipo Servicio: Internet Hogar']


def test_correo_registro_pago_pagina_principal():
    mensaje, respuesta = correo_enviado(lambda: texto('/PaginaPrincipal/Enviar_Email', PAGO))
    assert respuesta == '1' and mensaje['To'] == 'pagos@empresa.example'
    assert 'Nro Operación: 000987\nTipo de Servicio: Internet Hogar\nCobertura: Norte' in mensaje.get_content()


def test_correo_solo_correo():
    parcial = texto('/SoloCorreo/mostrarPaginaParcial')
    assert 'name="dni"' in parcial and '<html' not in parcial
    mensaje, respuesta = correo_enviado(lambda: texto('/SoloCorreo/Enviar_Email', PAGO))
    assert respuesta == '1' and mensaje['To'] == 'correo@hotmail.com'
    assert mensaje.get_content().splitlines() == ['Cliente: Ana Pérez', 'Correo: ana@cliente.example', 'Dni: 12345678']


# Job 11
def test_correo_recuperacion(usuario):
    mensaje, respuesta = correo_enviado(lambda: texto('/PaginaPrincipal/Enviar_Email_Recuperacion?correo=maria@cliente.example'))
    assert respuesta == '1' and mensaje['To'] == 'maria@cliente.example'
    assert mensaje['Subject'] == 'Recuperacion de Contraseña'
    nav = ingresar(usuario, 'Clave-123')[0]
    mensaje, respuesta = correo_enviado(
        lambda: texto('/MantenimientoImagen/Enviar_Email_Recuperacion', {'correo': 'maria@cliente.example'}, nav))
    assert respuesta == '1' and mensaje['To'] == 'maria@cliente.example'


def test_correo_recuperacion_direccion_vacia():
    assert texto('/PaginaPrincipal/Enviar_Email_Recuperacion?correo=') == '0'
