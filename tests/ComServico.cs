using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Xml;
using System.Xml.Serialization;
using nfsecomum;
using stub_pelotas;

namespace tests
{
    /// <summary>
    /// Each test: a scratch working directory holding integrador_nfse.xml, the plug-in as the start
    /// creates it, and the stand-in web service started in-process on a free loopback port.
    /// </summary>
    public abstract class ComServico : IDisposable
    {
        protected const string NS = "http://www.abrasf.org.br/nfse.xsd";
        /// <summary>
        /// The test assembly's folder, where integrador_nfse.xml and the exemplos folder are found.
        /// It stays valid after the working directory changes.
        /// </summary>
        protected static readonly string Saida = AppDomain.CurrentDomain.BaseDirectory;
        /// <summary>
        /// Built once, when the class is first used. Every test signs with this self-signed key.
        /// </summary>
        protected static readonly X509Certificate2 certificado = CriaCertificado();

        /// <summary>
        /// xUnit creates a new instance for each test, so no plug-in state carries over between
        /// tests.
        /// </summary>
        protected readonly IPluginSolucao plugin = new plugins.plugin_pelotas();
        protected readonly string url;
        readonly ServicoNfsePelotas servico;
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the directory from
        /// before the switch, and Dispose can put it back.
        /// </summary>
        readonly string anterior = Directory.GetCurrentDirectory();

        protected ComServico()
        {
            // A GUID-named folder per test, so each test starts from an untouched copy of
            // integrador_nfse.xml.
            string dir = Path.Combine(Path.GetTempPath(), "pelotas_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            File.Copy(Path.Combine(Saida, "integrador_nfse.xml"), Path.Combine(dir, "integrador_nfse.xml"));
            // The working directory is process-wide state; Dispose restores it.
            Directory.SetCurrentDirectory(dir);

            int porta = PortaLivre();
            servico = new ServicoNfsePelotas(porta);
            servico.Inicia();
            url = "http://127.0.0.1:" + porta + "/";
        }

        public void Dispose()
        {
            servico.Para();
            Directory.SetCurrentDirectory(anterior);
        }

        protected static int PortaLivre()
        {
            // Port 0 makes the system choose an unused loopback port. The listener is stopped
            // right away so the caller can bind that port itself.
            TcpListener l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int porta = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return porta;
        }

        /// <summary>
        /// A service on a free loopback port that answers one call of the operation with outputXML,
        /// as the city's service would; returns its URL.
        /// </summary>
        protected static string ServicoQueResponde(string operacao, string outputXML)
        {
            // The listener starts before the URL is returned, so a call made right after cannot
            // miss it. It closes after its one reply, so a second call to the same URL finds
            // nothing listening.
            string endereco = "http://127.0.0.1:" + PortaLivre() + "/";
            HttpListener servidor = new HttpListener();
            servidor.Prefixes.Add(endereco);
            servidor.Start();
            Task.Run(() =>
            {
                HttpListenerContext ctx = servidor.GetContext();
                byte[] corpo = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:tns=\"http://nfse.abrasf.org.br/\">"
                    + "<soap:Body><tns:" + operacao + "Response soap:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\"><return><outputXML>" + SecurityElement.Escape(outputXML) + "</outputXML></return>"
                    + "</tns:" + operacao + "Response></soap:Body></soap:Envelope>");
                ctx.Response.ContentType = "text/xml; charset=utf-8";
                ctx.Response.ContentLength64 = corpo.Length;
                ctx.Response.OutputStream.Write(corpo, 0, corpo.Length);
                ctx.Response.Close();
                servidor.Close();
            });
            return endereco;
        }

        /// <summary>A sample request of examples/, read as the start reads it.</summary>
        protected static T Exemplo<T>(string arquivo)
        {
            return exemplo.Program.Le<T>(Path.Combine(Saida, "exemplos", arquivo));
        }

        protected static T Le<T>(string xml)
        {
            // Removes a leading U+FEFF byte-order mark that a reply string may start with, before
            // deserializing.
            return (T)new XmlSerializer(typeof(T)).Deserialize(new StringReader(xml.TrimStart('\uFEFF')));
        }

        protected static XmlDocument Serializa<T>(T obj)
        {
            StringWriter sw = new StringWriter();
            new XmlSerializer(typeof(T)).Serialize(sw, obj);
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(sw.ToString());
            return doc;
        }

        protected static string Tag(string xml, string tag)
        {
            // A non-greedy match on the first tag that has no prefix and no attributes, giving ""
            // when there is none. For example, Tag("<a><Codigo>E10</Codigo></a>", "Codigo") gives
            // "E10", while <x:Codigo> or <Codigo a="1"> would not match.
            return Regex.Match(xml, "<" + tag + ">(.*?)</" + tag + ">").Groups[1].Value;
        }

        protected string EnviaLote(string ambiente)
        {
            // The same example is used on every call, so a second send repeats the same RPS keys.
            nfsetipos.BeltaroEnviarLoteRpsEnvio envio = Exemplo<nfsetipos.BeltaroEnviarLoteRpsEnvio>("enviar_lote.xml");
            envio.Ambiente = ambiente;
            string resposta = "";
            plugin.BeltaroEnviarLoteRps(envio, url, certificado, ref resposta);
            return resposta;
        }

        protected string ConsultaLote(string protocolo, string ambiente)
        {
            nfsetipos.BeltaroConsultarLoteRpsEnvio envio = Exemplo<nfsetipos.BeltaroConsultarLoteRpsEnvio>("consultar_lote.xml");
            envio.Ambiente = ambiente;
            envio.ConsultarLoteRpsEnvio.Protocolo = protocolo;
            string resposta = "";
            // Sent without a certificate, unlike the lot send.
            plugin.BeltaroConsultarLoteRps(envio, url, null, ref resposta);
            return resposta;
        }

        static X509Certificate2 CriaCertificado()
        {
            string dir = Path.Combine(Path.GetTempPath(), "pelotas_cert_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // A throwaway self-signed RSA key and certificate, valid for two days. Both are
            // written unencrypted (-nodes) as k.pem and c.pem in a fresh folder.
            Openssl(dir, "req -x509 -newkey rsa:2048 -nodes -days 2 -subj /CN=teste -keyout k.pem -out c.pem");
            // Bundles the key and certificate into c.pfx under the password teste. It forces the
            // SHA-1/3DES algorithms instead of OpenSSL's current defaults, and the next line loads
            // the file with that same password.
            Openssl(dir, "pkcs12 -export -inkey k.pem -in c.pem -out c.pfx -passout pass:teste -certpbe PBE-SHA1-3DES -keypbe PBE-SHA1-3DES -macalg sha1");
            return new X509Certificate2(Path.Combine(dir, "c.pfx"), "teste");
        }

        static void Openssl(string dir, string argumentos)
        {
            // Standard error is read to its end before WaitForExit, so a full pipe cannot stall
            // openssl. A nonzero exit throws, and because this runs from a static initializer,
            // every test of the class then fails with a TypeInitializationException.
            Process p = Process.Start(new ProcessStartInfo("openssl", argumentos) { WorkingDirectory = dir, UseShellExecute = false, RedirectStandardError = true });
            p.StandardError.ReadToEnd();
            p.WaitForExit();
            if (p.ExitCode != 0)
                throw new Exception("openssl " + argumentos + " failed");
        }
    }
}
