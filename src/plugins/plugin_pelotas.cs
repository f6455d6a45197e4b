/*
 * Converts requests from the shared nfsetipos types into the city service's nfse_pelotas types,
 * sends them, and turns the answers back into shared-type XML strings. It covers lot sending,
 * NFS-e substitution, lookups by lot, by RPS or by number range, and cancellation. Each public
 * Beltaro method follows the same path: convert, serialize to UTF-8 text, sign sends and
 * cancellations with AssinadorXml when a certificate is given, and validate against
 * nfse_pelotas.xsd in most paths. It then posts with CABECALHO through the production or
 * homologation proxy that Ambiente picks, and rebuilds resposta either by deserialize-and-convert
 * or by string building. State shared across calls sits outside the objects: process-wide
 * ServicePointManager settings and the certificate callback, the integrador_nfse.xml file read for
 * each provider's token, and a "lotes" folder where lot lookups store invoice numbers that a later
 * substitution reads back through BuscaNFporRPS.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Net;
using nfsecomum;

namespace plugins
{
    /// <summary>
    /// Holds two instance strings, protocolo and gsNumeroNota, which response conversions fill as
    /// side effects. Every other value lives in locals, in files or in process-wide settings. One
    /// instance can serve calls one after another, but concurrent calls on it would share those two
    /// fields and the ServicePointManager settings.
    /// </summary>
    public class plugin_pelotas : IPluginSolucao
    {
        /// <summary>
        /// VERSAONOVA is what Versao hands back to the host. VERSAO appears only in log lines, so
        /// changing it affects the logs and nothing that is sent to the service.
        /// </summary>
        const String VERSAONOVA = "6";
        const String VERSAO = "v6 28/10/2021";

        /// <summary>
        /// Sent as nfseCabecMsg with every call. It declares layout 2.02, the same number
        /// ConverteEnviarLoteRpsEnvio writes into LoteRps.versao, so a layout change needs both
        /// places updated together.
        /// </summary>
        const String CABECALHO = "<cabecalho versao=\"2.02\"><versaoDados>2.02</versaoDados></cabecalho>";
        /// <summary>
        /// Schema namespace handed to ValidadorXml.ValidaXML together with the file name
        /// nfse_pelotas.xsd. The hand-built response strings in this class write the same namespace
        /// text literally instead of using this constant.
        /// </summary>
        const String NAMESPACE = "http://www.abrasf.org.br/nfse.xsd";

        /// <summary>
        /// Set only in ConverteEnviarLoteRpsResposta, when an item named Protocolo is found.
        /// converteEnviarLoteRpsRespostaOrig declares a local with the same name, so the protocol
        /// it reads never reaches this field.
        /// </summary>
        private string protocolo;

        /// <summary>
        /// Hands back VERSAONOVA through the ref parameter and ignores whatever value was passed
        /// in.
        /// </summary>
        public void Versao(ref string versao)
        {
            versao = VERSAONOVA;
        }

        /// <summary>
        /// Hands back the two endpoint addresses for the host to choose from. The Beltaro methods
        /// post to the url argument they receive and use Ambiente only to pick the proxy class, so
        /// a production url paired with a non-"p" Ambiente still goes out through the homologation
        /// proxy type.
        /// </summary>
        public void RetornaURLs(ref String producao, ref String homologacao)
        {
            producao = "https://ws.pelotas.rs.gov.br/wsnfse/NfseWSISAPI.dll/soap/INfse";
            homologacao = "https://wshomo.pelotas.rs.gov.br/wsnfse/NfseWSISAPI.dll/soap/INfse";
        }

        /// <summary>
        /// Runs once, before the type is first used, and replaces the ServicePointManager callback
        /// for the whole process. Every later HTTPS connection made through ServicePointManager
        /// then passes through ValidaCertificado, whether it comes from this plugin or not.
        /// </summary>
        static plugin_pelotas()
        {
            ServicePointManager.ServerCertificateValidationCallback = ValidaCertificado;
        }

        /// <summary>
        /// Writes the server certificate's name to the log, then accepts the connection only when
        /// the platform reported no SslPolicyErrors. A name mismatch, a chain error or a missing
        /// remote certificate makes it return false, and the request fails.
        /// </summary>
        private static bool ValidaCertificado(object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors sslPolicyErrors)
        {
            Log.WriteLine("Validando certificado: " + certificate.GetName());
            return sslPolicyErrors == System.Net.Security.SslPolicyErrors.None;
        }

        /// <summary>
        /// Picks the operation from the first RPS alone. When ListaRps[0] has RpsSubstituido, the
        /// lot goes out as SubstituirNfse; otherwise it goes out as RecepcionarLoteRpsSincrono
        /// under a renamed root. Both paths leave in resposta an EnviarLoteRpsResposta XML string
        /// that carries either NumeroLote, DataRecebimento and Protocolo or a ListaMensagemRetorno.
        /// Network, serialization and parse errors are not caught in this method and reach the
        /// caller, apart from those caught inside converteEnviarLoteRpsRespostaOrig on the normal
        /// path.
        /// </summary>
        public void BeltaroEnviarLoteRps(nfsetipos.BeltaroEnviarLoteRpsEnvio envio, String url, X509Certificate2 certificado, ref String resposta)
        {
            MemoryStream ms = new MemoryStream(500 * 1024);
            Stream xmlStrStream = ms;
            XmlSerializer serializer = null;
            byte[] bufferUTF8 = null;
            String xmlUTF8;
            XmlDocument doc = null;

            if (certificado != null)
            {
                Log.WriteLine("certificado versao: " + certificado.Version);
                Log.WriteLine("certificado expira: " + certificado.GetExpirationDateString());
            }

            // An empty ListaRps throws here, before anything is sent. Later RPS in the lot play no
            // part in the choice, so a lot whose first RPS lacks RpsSubstituido takes the normal
            // path even when another RPS has one.
            nfsetipos.tcInfRps rps = envio.EnviarLoteRpsEnvio.LoteRps.ListaRps[0].InfDeclaracaoPrestacaoServico.Rps;


            //Serviço SubstituirNfse
            if (rps.RpsSubstituido != null)
            {
                Log.WriteLine("OPERACAO SubstituirNfse()");

                // The conversion reads the lotes file for the replaced RPS to find the invoice
                // number to cancel, and it builds one request from the last RPS of the lot.
                nfse_pelotas.SubstituirNfseEnvio enviarLoteRpsObj = ConverteSubstituirNfse(envio);

                //conversão do XML enviarLoteRpsObj
                xmlStrStream = new System.IO.MemoryStream(500 * 1024);

                // Serialize into a fresh memory stream, rewind, copy exactly Length bytes and
                // decode them as UTF-8. The same sequence turns an object into text in every
                // Beltaro method of this class.
                XmlSerializer sr = new XmlSerializer(typeof(nfse_pelotas.SubstituirNfseEnvio));
                sr.Serialize(xmlStrStream, enviarLoteRpsObj);
                // Serialize leaves the position at the end of the stream. Without this Seek, the
                // Read below would return no bytes and the request text would be empty.
                xmlStrStream.Seek(0, System.IO.SeekOrigin.Begin);
                bufferUTF8 = new byte[xmlStrStream.Length];
                xmlStrStream.Read(bufferUTF8, 0, (int)xmlStrStream.Length);
                xmlUTF8 = Encoding.UTF8.GetString(bufferUTF8);

                //ASSINATURA DO XML
                Log.WriteLine("ENVIO convertido\r\n" + xmlUTF8);

                doc = new System.Xml.XmlDocument();
                // Parsed into a DOM because AssinadorXml signs the document in place through its
                // ref parameter.
                doc.LoadXml(xmlUTF8);

                if (certificado != null)
                {
                    Log.WriteLine("certificado versao:" + certificado.Version);
                    Log.WriteLine("certificado expira:" + certificado.GetExpirationDateString());

                    // The three calls share doc by reference and run in order: the cancellation
                    // request and the RPS declaration first, the enclosing SubstituicaoNfse last.
                    // The last signature is therefore computed on a document that already holds
                    // whatever the first two calls added.
                    AssinadorXml.AssinaXML(certificado, "InfPedidoCancelamento", "Id", null, ref doc);

                    AssinadorXml.AssinaXML(certificado, "InfDeclaracaoPrestacaoServico", "Id", null, ref doc);

                    AssinadorXml.AssinaXML(certificado, "SubstituicaoNfse", "Id", null, ref doc);

                }

                // Read after signing, so the signatures are part of the text that is sent. With no
                // certificate, the unsigned serialized document goes out, and no schema validation
                // runs on this branch.
                xmlUTF8 = doc.OuterXml;
                Log.WriteLine("ENVIO assinado\r\n" + xmlUTF8);


                resposta = "";
                //ENVIO
                if (envio.Ambiente.Equals("p")) //PRODUÇÃO
                {
                    //cria o serviço de envio de lote de RPS
                    proxy_prod_pelotas.INfseservice ws = new proxy_prod_pelotas.INfseservice();
                    // The url argument replaces the proxy's built-in address, so the endpoint
                    // comes from the caller and not from RetornaURLs.
                    ws.Url = url;

                    //Correção de problema com o envio dos dados & erro: The request was aborted: Could not create SSL/TLS secure channel.
                    ServicePointManager.Expect100Continue = false;
                    // Both settings apply to the whole process. The assignment replaces the
                    // enabled protocol set with TLS 1.2 alone for every later ServicePointManager
                    // connection, not only this one.
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                    //se for protocolo HTTPS insere o certificado digital na requisição
                    if (url.StartsWith("https"))
                    {
                        // The prefix test is case-sensitive, so a url that begins with "HTTPS"
                        // sends no client certificate.
                        ws.ClientCertificates.Add(certificado);
                    }
                    proxy_prod_pelotas.input cab = new proxy_prod_pelotas.input();

                    // The service takes two strings: the constant header, and the whole signed
                    // request as text in nfseDadosMsg rather than as a nested XML element.
                    cab.nfseCabecMsg = CABECALHO;
                    cab.nfseDadosMsg = xmlUTF8;

                    proxy_prod_pelotas.output saida = new proxy_prod_pelotas.output();
                    // A blocking SOAP call. The output instance created just before is discarded
                    // and replaced by the one the proxy returns, whose outputXML is the raw
                    // answer.
                    saida = ws.SubstituirNfse(cab);

                    resposta = saida.outputXML;
                }
                else
                {
                    //cria o serviço de envio de lote de RPS
                    proxy_hom_pelotas.INfseservice ws = new proxy_hom_pelotas.INfseservice();
                    // Same steps as the production branch, using the homologation proxy types. A
                    // change to either branch has to be copied to the other.
                    ws.Url = url;

                    //Correção de problema com o envio dos dados & erro: The request was aborted: Could not create SSL/TLS secure channel.
                    ServicePointManager.Expect100Continue = false;
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                    //se for protocolo HTTPS insere o certificado digital na requisição
                    if (url.StartsWith("https"))
                    {
                        ws.ClientCertificates.Add(certificado);
                    }
                    proxy_hom_pelotas.input cab = new proxy_hom_pelotas.input();

                    cab.nfseCabecMsg = CABECALHO;
                    cab.nfseDadosMsg = xmlUTF8;

                    proxy_hom_pelotas.output saida = new proxy_hom_pelotas.output();
                    saida = ws.SubstituirNfse(cab);

                    resposta = saida.outputXML;
                }

                // The raw answer is logged before any rewriting, so the log keeps the service's
                // own wording even when resposta is rebuilt below.
                Log.WriteLine("RESPOSTA\r\n" + resposta);

                // This protocol is built by the plugin as Numero.Serie.Tipo (for example
                // "15.A.1"), not returned by the service. BeltaroConsultarLoteRps recognises this
                // dotted form and queries by RPS instead of by lot.
                string numprot = rps.IdentificacaoRps.Numero + "." + rps.IdentificacaoRps.Serie + "." + rps.IdentificacaoRps.Tipo;

                // Reuses doc, replacing the signed request with the answer. An answer that is not
                // well-formed XML throws XmlException here, and this method does not catch it.
                doc.LoadXml(resposta);

                // An error is detected by substring. The messages are then rebuilt in the shared
                // namespace, and Correcao is added only when present and non-empty.
                if(resposta.Contains("ListaMensagemRetorno"))
                {
                    // Matching with "*" finds MensagemRetorno in any namespace. LoadXml drops
                    // whitespace between elements by default, so ChildNodes positions count
                    // elements: position 0 is read as Codigo, 1 as Mensagem and 2 as Correcao,
                    // whatever their names. A message with fewer than two children yields a null
                    // node and a NullReferenceException.
                    XmlNodeList nodelist2 = doc.GetElementsByTagName("MensagemRetorno", "*");
                    resposta = "";

                    foreach (XmlNode compmsg in nodelist2)
                    {

                        resposta += "<MensagemRetorno><Codigo>" + compmsg.ChildNodes.Item(0).InnerText + "</Codigo><Mensagem>" + compmsg.ChildNodes.Item(1).InnerText + "</Mensagem>";
                        if (compmsg.ChildNodes.Count > 2 && compmsg.ChildNodes.Item(2).InnerText.Trim() != "")
                            resposta += "<Correcao>" + compmsg.ChildNodes.Item(2).InnerText + "</Correcao>";
                        resposta += "</MensagemRetorno>";
                    }

                    // Wrapped in EnviarLoteRpsResposta with an XML declaration and xsi/xsd
                    // prefixes, so a failed substitution reaches the caller in the same shape as a
                    // failed lot send.
                    resposta = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><EnviarLoteRpsResposta xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno>" + resposta + "</ListaMensagemRetorno></EnviarLoteRpsResposta>";
                }
                else
                {
                    // The one-argument overload matches the qualified name exactly, unlike the "*"
                    // lookups nearby. Index [0] of an empty list is null, so an answer without an
                    // unprefixed DataEmissao throws NullReferenceException here.
                    String dataEmissao = doc.GetElementsByTagName("DataEmissao")[0].InnerText;
                    XmlNodeList linkNFSE = doc.GetElementsByTagName("NfseSubstituidora", "*");

                    // Only the date comes from the service answer. NumeroLote is echoed from the
                    // request and Protocolo is numprot, so a later BeltaroConsultarLoteRps with
                    // this protocol takes its RPS lookup path.
                    resposta = "<EnviarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><NumeroLote>" + envio.EnviarLoteRpsEnvio.LoteRps.NumeroLote + "</NumeroLote><DataRecebimento>" + dataEmissao + "</DataRecebimento><Protocolo>" + numprot + "</Protocolo></EnviarLoteRpsResposta>";
                    
                }
            }
            else
            {
                Log.WriteLine("plugin_pelotas BeltaroEnviarLoteRps " + VERSAO);

                //conversão das classes
                nfse_pelotas.EnviarLoteRpsEnvio enviarLoteRpsObj = ConverteEnviarLoteRpsEnvio(envio);

                //conversão do XML enviarLoteRpsObj
                xmlStrStream = new System.IO.MemoryStream(500 * 1024);
                // Same serialize, rewind and decode steps as the substitution branch, applied to
                // the normal lot type.
                serializer = new XmlSerializer(typeof(nfse_pelotas.EnviarLoteRpsEnvio));
                serializer.Serialize(xmlStrStream, enviarLoteRpsObj);
                xmlStrStream.Seek(0, System.IO.SeekOrigin.Begin);
                bufferUTF8 = new byte[xmlStrStream.Length];
                xmlStrStream.Read(bufferUTF8, 0, (int)xmlStrStream.Length);
                xmlUTF8 = Encoding.UTF8.GetString(bufferUTF8);
                Log.WriteLine("ENVIO convertido\r\n" + xmlUTF8);

                //esta solução precisa do nome da tag deste jeito "EnviarLoteRpsSincronoEnvio"
                xmlUTF8 = xmlUTF8.Replace("EnviarLoteRpsEnvio", "EnviarLoteRpsSincronoEnvio");

                // The rename above works on raw text before parsing, so the document that is
                // signed, validated and sent already has the EnviarLoteRpsSincronoEnvio root. It
                // replaces every occurrence of the substring, including both the opening and the
                // closing tag.
                Log.WriteLine("XML ASSINADO SERÁ ENVIADO COMO <EnviarLoteRpsSincronoEnvio>");

                //ASSINATURA DO XML
                doc = new System.Xml.XmlDocument();
                doc.LoadXml(xmlUTF8);

                if (certificado != null)
                {
                    Log.WriteLine("certificado versao:" + certificado.Version);
                    Log.WriteLine("certificado expira:" + certificado.GetExpirationDateString());

                    // The RPS signature is applied first and the lot signature second, both on the
                    // same doc by reference. The LoteRps signature is therefore computed on a
                    // document that already holds whatever the RPS call added.
                    AssinadorXml.AssinaXML(certificado, "Rps", "Id", "InfDeclaracaoPrestacaoServico", ref doc);

                    AssinadorXml.AssinaXML(certificado, "LoteRps", "Id", null, ref doc);

                }

                // Read after signing. With no certificate, this is the unsigned text after the
                // rename.
                xmlUTF8 = doc.OuterXml;
                Log.WriteLine("ENVIO assinado\r\n" + xmlUTF8);

                // Runs on the signed DOM with the renamed root, which holds the same content as
                // xmlUTF8, before any network call is made.
                ValidadorXml.ValidaXML(NAMESPACE, "nfse_pelotas.xsd", doc);

                resposta = "";

                //ENVIO
                if (envio.Ambiente.Equals("p")) //PRODUÇÃO
                {
                    //cria o serviço de envio de lote de RPS
                    proxy_prod_pelotas.INfseservice ws = new proxy_prod_pelotas.INfseservice();
                    // The url argument replaces the proxy's built-in address, as in the
                    // substitution branch.
                    ws.Url = url;

                    //Correção de problema com o envio dos dados & erro: The request was aborted: Could not create SSL/TLS secure channel.
                    ServicePointManager.Expect100Continue = false;
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                    //se for protocolo HTTPS insere o certificado digital na requisição
                    if (url.StartsWith("https"))
                    {
                        ws.ClientCertificates.Add(certificado);
                    }
                    proxy_prod_pelotas.input cab = new proxy_prod_pelotas.input();

                    cab.nfseCabecMsg = CABECALHO;
                    cab.nfseDadosMsg = xmlUTF8;

                    proxy_prod_pelotas.output saida = new proxy_prod_pelotas.output();
                    // The synchronous operation answers in this one response, with NFS-e data such
                    // as number, verification code and protocol, or with messages. This class has
                    // no separate polling step.
                    saida = ws.RecepcionarLoteRpsSincrono(cab);

                    resposta = saida.outputXML;
                }
                else
                {
                    //cria o serviço de envio de lote de RPS
                    proxy_hom_pelotas.INfseservice ws = new proxy_hom_pelotas.INfseservice();
                    // Homologation copy of the production call. Keep both branches in step when
                    // editing.
                    ws.Url = url;

                    //Correção de problema com o envio dos dados & erro: The request was aborted: Could not create SSL/TLS secure channel.
                    ServicePointManager.Expect100Continue = false;
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                    //se for protocolo HTTPS insere o certificado digital na requisição
                    if (url.StartsWith("https"))
                    {
                        ws.ClientCertificates.Add(certificado);
                    }
                    proxy_hom_pelotas.input cab = new proxy_hom_pelotas.input();

                    cab.nfseCabecMsg = CABECALHO;
                    cab.nfseDadosMsg = xmlUTF8;

                    proxy_hom_pelotas.output saida = new proxy_hom_pelotas.output();
                    saida = ws.RecepcionarLoteRpsSincrono(cab);

                    resposta = saida.outputXML;
                }

                Log.WriteLine("RESPOSTA\r\n" + resposta);

                // Reduces the raw answer to the shared EnviarLoteRpsResposta text. Any exception
                // in that step is caught there and becomes a single E99 message, so this path
                // returns XML even when the answer cannot be parsed.
                resposta = converteEnviarLoteRpsRespostaOrig(resposta, envio);
            }
        }

        /// <summary>
        /// The city's lot send is already synchronous, so this hands on to BeltaroEnviarLoteRps.
        /// </summary>
        public void BeltaroEnviarLoteRpsSincrono(nfsetipos.BeltaroEnviarLoteRpsEnvio envio, String url, X509Certificate2 certificado, int tentativas, int intervalo, ref String resposta)
        {
            Log.WriteLine("plugin_pelotas BeltaroEnviarLoteRpsSincrono " + VERSAO);
            // Passes the same arguments through. resposta is exactly what BeltaroEnviarLoteRps
            // leaves.
            BeltaroEnviarLoteRps(envio, url, certificado, ref resposta);
        }

        /// <summary>
        /// Chooses between two lookups by the shape of Protocolo. Text with a "." and no "-", such
        /// as the Numero.Serie.Tipo value built by the substitution path, is split back into an RPS
        /// identification and answered through BeltaroConsultarNfseRps. Anything else, such as
        /// "00123-9" or "987", goes to the service's ConsultarLoteRps. Both paths can write a file
        /// under "lotes"; BuscaNFporRPS later reads the file the lot path writes.
        /// </summary>
        public void BeltaroConsultarLoteRps(nfsetipos.BeltaroConsultarLoteRpsEnvio envio, String url, X509Certificate2 certificado, ref String resposta)
        {
            Log.WriteLine("plugin_pelotas BeltaroConsultarLoteRps " + VERSAO);

            if (envio.ConsultarLoteRpsEnvio.Protocolo.Contains(".") && (!envio.ConsultarLoteRpsEnvio.Protocolo.Contains("-")))
            {
                nfsetipos.BeltaroConsultarNfseRpsEnvio enviarCNRps = new nfsetipos.BeltaroConsultarNfseRpsEnvio();
                enviarCNRps.Ambiente = envio.Ambiente;

                // The split parts are taken by position: "15.A.1" gives Numero "15", Serie "A" and
                // Tipo 1. Fewer than three parts throws IndexOutOfRangeException, and a fourth
                // part is ignored. A Tipo that is not numeric or falls outside -128..127 makes
                // sbyte.Parse throw.
                string[] prot = envio.ConsultarLoteRpsEnvio.Protocolo.Split(System.Convert.ToChar("."));

                enviarCNRps.ConsultarNfseRpsEnvio = new nfsetipos.ConsultarNfseRpsEnvio();

                enviarCNRps.ConsultarNfseRpsEnvio.IdentificacaoRps = new nfsetipos.tcIdentificacaoRps();

                enviarCNRps.ConsultarNfseRpsEnvio.IdentificacaoRps.Numero = prot[0];
                enviarCNRps.ConsultarNfseRpsEnvio.IdentificacaoRps.Serie = prot[1];
                enviarCNRps.ConsultarNfseRpsEnvio.IdentificacaoRps.Tipo = sbyte.Parse(prot[2]);

                enviarCNRps.ConsultarNfseRpsEnvio.Prestador = new nfsetipos.tcIdentificacaoPrestador();

                enviarCNRps.ConsultarNfseRpsEnvio.Prestador.CpfCnpj = new nfsetipos.tcCpfCnpj();
                // The provider identity is copied between two nfsetipos objects, so
                // ItemElementName passes over unchanged. The Cpf/Cnpj mapping happens later,
                // inside ConverteConsultarNfseRpsEnvio.
                enviarCNRps.ConsultarNfseRpsEnvio.Prestador.CpfCnpj.Item = envio.ConsultarLoteRpsEnvio.Prestador.CpfCnpj.Item;
                enviarCNRps.ConsultarNfseRpsEnvio.Prestador.CpfCnpj.ItemElementName = envio.ConsultarLoteRpsEnvio.Prestador.CpfCnpj.ItemElementName;
                enviarCNRps.ConsultarNfseRpsEnvio.Prestador.InscricaoMunicipal = envio.ConsultarLoteRpsEnvio.Prestador.InscricaoMunicipal;

                // On return, resposta holds the shared-type ConsultarNfseRpsResposta XML produced
                // by serializing the converted answer, not the service's raw text. The parsing
                // below therefore sees element names from the shared types.
                BeltaroConsultarNfseRps(enviarCNRps, url, certificado, ref resposta);

                XmlDocument doc = new System.Xml.XmlDocument();
                // Parsed before the Replace below, so doc still contains any empty
                // ListaMensagemRetorno; only the string test depends on its removal.
                doc.LoadXml(resposta);

                // Without this removal, an empty self-closing list would make the Contains test
                // treat a successful answer as an error.
                resposta = resposta.Replace("<ListaMensagemRetorno/>", "");

                if (resposta.Contains("ListaMensagemRetorno"))
                {


                    // Messages are read by child position as in BeltaroEnviarLoteRps. Here,
                    // though, Correcao is written whenever a third child exists, even when its
                    // text is empty.
                    XmlNodeList nodelist2 = doc.GetElementsByTagName("MensagemRetorno", "*");
                    resposta = "";

                    foreach (XmlNode compmsg in nodelist2)
                    {
                        if (compmsg.ChildNodes.Count > 2)
                        {
                            resposta += "<MensagemRetorno><Codigo>" + compmsg.ChildNodes.Item(0).InnerText + "</Codigo><Mensagem>" + compmsg.ChildNodes.Item(1).InnerText + "</Mensagem><Correcao>" + compmsg.ChildNodes.Item(2).InnerText + "</Correcao></MensagemRetorno>";
                        }
                        else
                        {
                            resposta += "<MensagemRetorno><Codigo>" + compmsg.ChildNodes.Item(0).InnerText + "</Codigo><Mensagem>" + compmsg.ChildNodes.Item(1).InnerText + "</Mensagem></MensagemRetorno>";
                        }
                    }

                    // Error answers are reported with Situacao 3 and success answers with Situacao
                    // 4. The caller receives a lot-lookup answer even though an RPS lookup was
                    // made.
                    resposta = "<ConsultarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><Situacao>3</Situacao><ListaMensagemRetorno>" + resposta + "</ListaMensagemRetorno></ConsultarLoteRpsResposta>";

                }
                else
                {
                    String compNFSe = "";
                    // MontaCompNfse returns the content placed inside ListaNfse and hands back
                    // compNFSe through ref. compNFSe starts empty, so the file below is written
                    // only when that call fills it.
                    resposta = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><ConsultarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><Situacao>4</Situacao><ListaNfse>" + Funcoes.FunGenericas.MontaCompNfse(resposta, envio.ConsultarLoteRpsEnvio.Prestador.CpfCnpj.Item, ref compNFSe) + "</ListaNfse></ConsultarLoteRpsResposta>";

                    if (compNFSe != "")
                    {

                        // Relative to the process's current directory and built with Windows
                        // separators, giving one folder per provider CpfCnpj.
                        string dirnome = "lotes\\" + envio.ConsultarLoteRpsEnvio.Prestador.CpfCnpj.Item + "\\";

                        if(!System.IO.Directory.Exists(dirnome))
                        {
                            System.IO.Directory.CreateDirectory(dirnome);
                        }

                        XmlNodeList identRps = doc.GetElementsByTagName("IdentificacaoRps", "*");

                        if (identRps.Count > 0)
                        {
                            // The first two children of the first IdentificacaoRps are taken by
                            // position as Numero and Serie. CpfCnpj "111", Numero "15" and Serie
                            // "A" give "lotes\111\\111.15.A". This per-provider file holds
                            // compNFSe, unlike the flat "lotes\111.15.A" written by the lot path,
                            // which is the file BuscaNFporRPS opens.
                            string arqnome = dirnome + "\\"+ envio.ConsultarLoteRpsEnvio.Prestador.CpfCnpj.Item + "." + identRps[0].ChildNodes[0].InnerText + "." + identRps[0].ChildNodes[1].InnerText;

                            // StreamWriter opened with a path overwrites any existing file of that
                            // name, so a repeat lookup replaces the stored content.
                            System.IO.StreamWriter sr = new System.IO.StreamWriter(arqnome);

                            sr.WriteLine(compNFSe);

                            sr.Close();
                        }
                    }
                }
            }
            else
            {


                //conversão das classes
                nfse_pelotas.ConsultarLoteRpsEnvio enviarCLoteRps = ConverteConsultarLoteRpsEnvio(envio);

                //conversão do XML enviarLoteRpsObj
                MemoryStream xmlStrStream = new System.IO.MemoryStream(500 * 1024);
                // Lot lookups are serialized and validated but not signed, so in this path the
                // certificate serves only as the HTTPS client certificate.
                XmlSerializer serializer = new XmlSerializer(typeof(nfse_pelotas.ConsultarLoteRpsEnvio));
                serializer.Serialize(xmlStrStream, enviarCLoteRps);
                xmlStrStream.Seek(0, System.IO.SeekOrigin.Begin);
                byte[] bufferUTF8 = new byte[xmlStrStream.Length];
                xmlStrStream.Read(bufferUTF8, 0, (int)xmlStrStream.Length);
                String xmlUTF8 = Encoding.UTF8.GetString(bufferUTF8);
                Log.WriteLine("ENVIO convertido\r\n" + xmlUTF8);

                //ASSINATURA DO XML
                XmlDocument doc = new System.Xml.XmlDocument();
                doc.LoadXml(xmlUTF8);

                // Validation runs before the network call.
                ValidadorXml.ValidaXML(NAMESPACE, "nfse_pelotas.xsd", doc);

                resposta = "";

                //ENVIO
                if (envio.Ambiente.Equals("p")) //PRODUÇÃO
                {
                    //cria o serviço de envio de lote de RPS
                    proxy_prod_pelotas.INfseservice ws = new proxy_prod_pelotas.INfseservice();
                    ws.Url = url;

                    //Correção de problema com o envio dos dados & erro: The request was aborted: Could not create SSL/TLS secure channel.
                    ServicePointManager.Expect100Continue = false;
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                   
                    //se for protocolo HTTPS insere o certificado digital na requisição
                    if (url.StartsWith("https"))
                    {
                        ws.ClientCertificates.Add(certificado);
                    }

                    proxy_prod_pelotas.input cab = new proxy_prod_pelotas.input();

                    cab.nfseCabecMsg = CABECALHO;
                    cab.nfseDadosMsg = xmlUTF8;

                    proxy_prod_pelotas.output saida = new proxy_prod_pelotas.output();
                    // The raw answer from ConsultarLoteRps is parsed twice below: once as a DOM
                    // for the lotes file, and once by XmlSerializer for conversion.
                    saida = ws.ConsultarLoteRps(cab);

                    resposta = saida.outputXML;
                }
                else
                {
                    //cria o serviço de envio de lote de RPS

                    proxy_hom_pelotas.INfseservice ws = new proxy_hom_pelotas.INfseservice();
                    // Homologation copy of the production call. Keep it in step with the
                    // production branch.
                    ws.Url = url;

                    //Correção de problema com o envio dos dados & erro: The request was aborted: Could not create SSL/TLS secure channel.
                    ServicePointManager.Expect100Continue = false;
                    ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                    //se for protocolo HTTPS insere o certificado digital na requisição
                    if (url.StartsWith("https"))
                    {
                        ws.ClientCertificates.Add(certificado);
                    }
                    proxy_hom_pelotas.input cab = new proxy_hom_pelotas.input();

                    cab.nfseCabecMsg = CABECALHO;
                    cab.nfseDadosMsg = xmlUTF8;

                    proxy_hom_pelotas.output saida = new proxy_hom_pelotas.output();
                    saida = ws.ConsultarLoteRps(cab);

                    resposta = saida.outputXML;
                }

                Log.WriteLine("RESPOSTA\r\n" + resposta);

                XmlDocument docc = new System.Xml.XmlDocument();
                // An answer that is not XML throws XmlException here, before typed deserialization
                // is attempted.
                docc.LoadXml(resposta);

                // "*" matches any namespace, and the list holds every Numero in document order
                // wherever it sits. The code relies on positions: [0] is stored as the invoice
                // number and [2] is used as the RPS number in the file name, while Serie [0] is
                // the first Serie anywhere in the answer.
                XmlNodeList nodelist = docc.GetElementsByTagName("Numero", "*");

                XmlNodeList nodelist2 = docc.GetElementsByTagName("Serie", "*");

                // A file is written only when the response holds an NFS-e whose first Numero
                // element has text. The nodelist indexes assume the response contains at least
                // three Numero elements and one Serie element.
                if (docc.GetElementsByTagName("CompNfse", "*").Count > 0 && nodelist[0].InnerText != "")
                {
                    if (!System.IO.Directory.Exists("lotes"))
                        System.IO.Directory.CreateDirectory("lotes");

                    // With CpfCnpj "111", a third Numero of "15" and a first Serie of "A", the
                    // name is "111.15.A". BuscaNFporRPS rebuilds the same name from CpfCnpj, RPS
                    // number and serie to read the invoice number back.
                    string arqnome = envio.ConsultarLoteRpsEnvio.Prestador.CpfCnpj.Item + "." + nodelist[2].InnerText + "." + nodelist2[0].InnerText;

                    System.IO.StreamWriter sw = new System.IO.StreamWriter("lotes\\" + arqnome);

                    // Only the first Numero is written, as a single line, which is what
                    // BuscaNFporRPS reads with ReadLine.
                    sw.WriteLine(nodelist[0].InnerText);

                    sw.Close();
                }


                xmlStrStream = new System.IO.MemoryStream(500 * 1024);

                // The answer string is encoded back to UTF-8 bytes so XmlSerializer can read it
                // from a stream. The rewind that follows is needed, or Deserialize would start at
                // the end.
                bufferUTF8 = Encoding.UTF8.GetBytes(resposta);
                xmlStrStream.Write(bufferUTF8, 0, bufferUTF8.Length);
                xmlStrStream.Seek(0, System.IO.SeekOrigin.Begin);

                XmlSerializer sxr = new XmlSerializer(typeof(nfse_pelotas.ConsultarLoteRpsResposta));
                // XmlSerializer throws InvalidOperationException when the answer does not match
                // the nfse_pelotas type, and that exception leaves this method uncaught.
                nfse_pelotas.ConsultarLoteRpsResposta resposta_obj = (nfse_pelotas.ConsultarLoteRpsResposta)sxr.Deserialize(xmlStrStream);

                // ConverteConsultarLoteRpsResposta maps the service types to the shared ones. The
                // result is then serialized into resposta with the same rewind-and-decode steps
                // used for requests.
                nfsetipos.ConsultarLoteRpsResposta rsp = ConverteConsultarLoteRpsResposta(resposta_obj);


                xmlStrStream = new System.IO.MemoryStream(500 * 1024);

                XmlSerializer sr = new XmlSerializer(typeof(nfsetipos.ConsultarLoteRpsResposta));
                sr.Serialize(xmlStrStream, rsp);
                xmlStrStream.Seek(0, System.IO.SeekOrigin.Begin);
                bufferUTF8 = new byte[xmlStrStream.Length];
                xmlStrStream.Read(bufferUTF8, 0, (int)xmlStrStream.Length);
                resposta = Encoding.UTF8.GetString(bufferUTF8);
            }
        }

        /// <summary>
        /// One round trip with no signing: convert to the service type with the provider token,
        /// serialize, validate, call ConsultarNfsePorRps, deserialize the answer, convert back to
        /// nfsetipos.ConsultarNfseRpsResposta and serialize that into resposta.
        /// BeltaroConsultarLoteRps also calls it for dotted protocols and parses the resulting
        /// resposta.
        /// </summary>
        public void BeltaroConsultarNfseRps(nfsetipos.BeltaroConsultarNfseRpsEnvio envio, String url, X509Certificate2 certificado, ref String resposta)
        {
            Log.WriteLine("plugin_pelotas BeltaroConsultarNfseRps " + VERSAO);

            //conversão das classes
            nfse_pelotas.ConsultarNfseRpsEnvio enviar = ConverteConsultarNfseRpsEnvio(envio);

            //conversão do XML enviarLoteRpsObj
            Stream xmlStrStream = new System.IO.MemoryStream(500 * 1024);
            XmlSerializer serializer = new XmlSerializer(typeof(nfse_pelotas.ConsultarNfseRpsEnvio));
            serializer.Serialize(xmlStrStream, enviar);
            xmlStrStream.Seek(0, System.IO.SeekOrigin.Begin);
            byte[] bufferUTF8 = new byte[xmlStrStream.Length];
            xmlStrStream.Read(bufferUTF8, 0, (int)xmlStrStream.Length);
            String xmlUTF8 = Encoding.UTF8.GetString(bufferUTF8);
            Log.WriteLine("ENVIO convertido\r\n" + xmlUTF8);

            XmlDocument doc = new System.Xml.XmlDocument();
            doc.LoadXml(xmlUTF8);

            // Validation runs before any call to the service.
            ValidadorXml.ValidaXML(NAMESPACE, "nfse_pelotas.xsd", doc);

            resposta = "";

            //ENVIO
            if (envio.Ambiente.Equals("p")) //PRODUÇÃO
            {
                //cria o serviço de envio de lote de RPS
                proxy_prod_pelotas.INfseservice ws = new proxy_prod_pelotas.INfseservice();
                ws.Url = url;

                //Correção de problema com o envio dos dados & erro: The request was aborted: Could not create SSL/TLS secure channel.
                ServicePointManager.Expect100Continue = false;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
 
                //se for protocolo HTTPS insere o certificado digital na requisição
                if (url.StartsWith("https"))
                {
                    ws.ClientCertificates.Add(certificado);
                }
                proxy_prod_pelotas.input cab = new proxy_prod_pelotas.input();

                cab.nfseCabecMsg = CABECALHO;
                cab.nfseDadosMsg = xmlUTF8;

                proxy_prod_pelotas.output saida = new proxy_prod_pelotas.output();
                // The raw answer from ConsultarNfsePorRps lands in resposta and is logged before
                // conversion.
                saida = ws.ConsultarNfsePorRps(cab);

                resposta = saida.outputXML;
            }
            else
            {
                //cria o serviço de envio de lote de RPS
                proxy_hom_pelotas.INfseservice ws = new proxy_hom_pelotas.INfseservice();
                ws.Url = url;

                //Correção de problema com o envio dos dados & erro: The request was aborted: Could not create SSL/TLS secure channel.
                ServicePointManager.Expect100Continue = false;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                //se for protocolo HTTPS insere o certificado digital na requisição
                if (url.StartsWith("https"))
                {
                    ws.ClientCertificates.Add(certificado);
                }
                proxy_hom_pelotas.input cab = new proxy_hom_pelotas.input();

                cab.nfseCabecMsg = CABECALHO;
                cab.nfseDadosMsg = xmlUTF8;

                proxy_hom_pelotas.output saida = new proxy_hom_pelotas.output();
                saida = ws.ConsultarNfsePorRps(cab);

                resposta = saida.outputXML;
            }

            Log.WriteLine("RESPOSTA\r\n" + resposta);

            // A fresh stream keeps the answer bytes apart; writing into the request stream would
            // leave request bytes ahead of the answer.
            xmlStrStream = new System.IO.MemoryStream(500 * 1024);

            bufferUTF8 = Encoding.UTF8.GetBytes(resposta);
            xmlStrStream.Write(bufferUTF8, 0, bufferUTF8.Length);
            xmlStrStream.Seek(0, System.IO.SeekOrigin.Begin);

            XmlSerializer sxr = new XmlSerializer(typeof(nfse_pelotas.ConsultarNfseRpsResposta));
            // A deserialization failure throws InvalidOperationException out of the method, after
            // the raw answer has already been logged.
            nfse_pelotas.ConsultarNfseRpsResposta resposta_obj = (nfse_pelotas.ConsultarNfseRpsResposta)sxr.Deserialize(xmlStrStream);

            //conversão do retorno
            nfsetipos.ConsultarNfseRpsResposta rsp = ConverteConsultarNfseRpsResposta(resposta_obj);

            xmlStrStream = new System.IO.MemoryStream(500 * 1024);

            XmlSerializer sr = new XmlSerializer(typeof(nfsetipos.ConsultarNfseRpsResposta));
            sr.Serialize(xmlStrStream, rsp);
            xmlStrStream.Seek(0, System.IO.SeekOrigin.Begin);
            bufferUTF8 = new byte[xmlStrStream.Length];
            xmlStrStream.Read(bufferUTF8, 0, (int)xmlStrStream.Length);
            resposta = Encoding.UTF8.GetString(bufferUTF8);
            // Both the raw and the converted answer are logged, so any difference between them
            // shows up in the log.
            Log.WriteLine("RESPOSTA convertida\r\n" + resposta);
        }

        /// <summary>
        /// Range lookup. The shared request becomes ConsultarNfseFaixaEnvio with initial and final
        /// numbers and a page, is sent to ConsultarNfsePorFaixa, and the answer is turned back into
        /// nfsetipos.ConsultarNfseFaixaResposta text by the same deserialize, convert and serialize
        /// steps.
        /// </summary>
        public void BeltaroConsultarNfse(nfsetipos.BeltaroConsultarNfseEnvio envio, String url, X509Certificate2 certificado, ref String resposta)
        {
            Log.WriteLine("plugin_pelotas BeltaroConsultarNfse " + VERSAO);

            //conversão das classes
            nfse_pelotas.ConsultarNfseFaixaEnvio enviar = ConverteConsultarNfseEnvio(envio);

            //conversão do XML enviarLoteRpsObj
            Stream xmlStrStream = new System.IO.MemoryStream(500 * 1024);
            XmlSerializer serializer = new XmlSerializer(typeof(nfse_pelotas.ConsultarNfseFaixaEnvio));
            serializer.Serialize(xmlStrStream, enviar);
            xmlStrStream.Seek(0, System.IO.SeekOrigin.Begin);
            byte[] bufferUTF8 = new byte[xmlStrStream.Length];
            xmlStrStream.Read(bufferUTF8, 0, (int)xmlStrStream.Length);
            String xmlUTF8 = Encoding.UTF8.GetString(bufferUTF8);
            Log.WriteLine("ENVIO convertido\r\n" + xmlUTF8);

            XmlDocument doc = new System.Xml.XmlDocument();
            doc.LoadXml(xmlUTF8);

            ValidadorXml.ValidaXML(NAMESPACE, "nfse_pelotas.xsd", doc);

            resposta = "";

            //ENVIO
            if (envio.Ambiente.Equals("p")) //PRODUÇÃO
            {
                //cria o serviço de envio de lote de RPS
                proxy_prod_pelotas.INfseservice ws = new proxy_prod_pelotas.INfseservice();
                ws.Url = url;

                //Correção de problema com o envio dos dados & erro: The request was aborted: Could not create SSL/TLS secure channel.
                ServicePointManager.Expect100Continue = false;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                //se for protocolo HTTPS insere o certificado digital na requisição
                if (url.StartsWith("https"))
                {
                    ws.ClientCertificates.Add(certificado);
                }
                proxy_prod_pelotas.input cab = new proxy_prod_pelotas.input();

                cab.nfseCabecMsg = CABECALHO;
                cab.nfseDadosMsg = xmlUTF8;

                proxy_prod_pelotas.output saida = new proxy_prod_pelotas.output();
                // ConsultarNfsePorFaixa returns one page of the requested range; the page number
                // comes from the caller's request.
                saida = ws.ConsultarNfsePorFaixa(cab);

                resposta = saida.outputXML;
            }
            else
            {
                //cria o serviço de envio de lote de RPS
                proxy_hom_pelotas.INfseservice ws = new proxy_hom_pelotas.INfseservice();
                ws.Url = url;

                //Correção de problema com o envio dos dados & erro: The request was aborted: Could not create SSL/TLS secure channel.
                ServicePointManager.Expect100Continue = false;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                //se for protocolo HTTPS insere o certificado digital na requisição
                if (url.StartsWith("https"))
                {
                    ws.ClientCertificates.Add(certificado);
                }
                proxy_hom_pelotas.input cab = new proxy_hom_pelotas.input();

                cab.nfseCabecMsg = CABECALHO;
                cab.nfseDadosMsg = xmlUTF8;

                proxy_hom_pelotas.output saida = new proxy_hom_pelotas.output();
                saida = ws.ConsultarNfsePorFaixa(cab);

                resposta = saida.outputXML;
            }

            Log.WriteLine("RESPOSTA\r\n" + resposta);


            xmlStrStream = new System.IO.MemoryStream(500 * 1024);

            bufferUTF8 = Encoding.UTF8.GetBytes(resposta);
            xmlStrStream.Write(bufferUTF8, 0, bufferUTF8.Length);
            xmlStrStream.Seek(0, System.IO.SeekOrigin.Begin);

            XmlSerializer sxr = new XmlSerializer(typeof(nfse_pelotas.ConsultarNfseFaixaResposta));
            nfse_pelotas.ConsultarNfseFaixaResposta resposta_obj = (nfse_pelotas.ConsultarNfseFaixaResposta)sxr.Deserialize(xmlStrStream);

            // ConverteConsultarNfseResposta handles either messages or a list of CompNfse. For the
            // list, ConverteListaCompNfse sets each Nfse.versao to "2.00".
            nfsetipos.ConsultarNfseFaixaResposta rsp = ConverteConsultarNfseResposta(resposta_obj);

            xmlStrStream = new System.IO.MemoryStream(500 * 1024);

            XmlSerializer sr = new XmlSerializer(typeof(nfsetipos.ConsultarNfseFaixaResposta));
            sr.Serialize(xmlStrStream, rsp);
            xmlStrStream.Seek(0, System.IO.SeekOrigin.Begin);
            bufferUTF8 = new byte[xmlStrStream.Length];
            xmlStrStream.Read(bufferUTF8, 0, (int)xmlStrStream.Length);
            resposta = Encoding.UTF8.GetString(bufferUTF8);
            Log.WriteLine("RESPOSTA convertida\r\n" + resposta);
        }

        /// <summary>
        /// Cancellation: converts, signs InfPedidoCancelamento when a certificate is present,
        /// validates, calls CancelarNfse and converts the answer back. Converting a successful
        /// answer also stores the cancelled number in gsNumeroNota.
        /// </summary>
        public void BeltaroCancelarNfse(nfsetipos.BeltaroCancelarNfseEnvio envio, String url, X509Certificate2 certificado, ref String resposta)
        {
            Log.WriteLine("plugin_pelotas BeltaroCancelarNfse " + VERSAO);

            nfse_pelotas.CancelarNfseEnvio enviar = ConverteCancelarNfseEnvio(envio);

            Stream xmlStrStream = new System.IO.MemoryStream(500 * 1024);
            XmlSerializer serializer = new XmlSerializer(typeof(nfse_pelotas.CancelarNfseEnvio));
            serializer.Serialize(xmlStrStream, enviar);
            xmlStrStream.Seek(0, System.IO.SeekOrigin.Begin);
            byte[] bufferUTF8 = new byte[xmlStrStream.Length];
            xmlStrStream.Read(bufferUTF8, 0, (int)xmlStrStream.Length);
            String xmlUTF8 = Encoding.UTF8.GetString(bufferUTF8);
            Log.WriteLine("ENVIO convertido\r\n" + xmlUTF8);

            XmlDocument doc = new System.Xml.XmlDocument();
            doc.LoadXml(xmlUTF8);

            if (certificado != null)
            {
                // The signature targets InfPedidoCancelamento by its Id attribute, which
                // ConverteCancelarNfseEnvio copies unchanged from the caller.
                AssinadorXml.AssinaXML(certificado, "InfPedidoCancelamento", "Id", null, ref doc);

                // xmlUTF8 is refreshed only inside this block. Without a certificate, the
                // serialized text goes out as it is, while the validation below still runs on doc.
                xmlUTF8 = doc.OuterXml;
            }

            Log.WriteLine("ENVIO assinado\r\n" + xmlUTF8);

            ValidadorXml.ValidaXML(NAMESPACE, "nfse_pelotas.xsd", doc);

            resposta = "";

            //ENVIO
            if (envio.Ambiente.Equals("p")) //PRODUÇÃO
            {
                //cria o serviço de envio de lote de RPS
                proxy_prod_pelotas.INfseservice ws = new proxy_prod_pelotas.INfseservice();
                ws.Url = url;

                //Correção de problema com o envio dos dados & erro: The request was aborted: Could not create SSL/TLS secure channel.
                ServicePointManager.Expect100Continue = false;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                //se for protocolo HTTPS insere o certificado digital na requisição
                if (url.StartsWith("https"))
                {
                    ws.ClientCertificates.Add(certificado);
                }
                proxy_prod_pelotas.input cab = new proxy_prod_pelotas.input();

                cab.nfseCabecMsg = CABECALHO;
                cab.nfseDadosMsg = xmlUTF8;

                proxy_prod_pelotas.output saida = new proxy_prod_pelotas.output();
                saida = ws.CancelarNfse(cab);

                resposta = saida.outputXML;
            }
            else
            {
                //cria o serviço de envio de lote de RPS
                proxy_hom_pelotas.INfseservice ws = new proxy_hom_pelotas.INfseservice();
                ws.Url = url;

                //Correção de problema com o envio dos dados & erro: The request was aborted: Could not create SSL/TLS secure channel.
                ServicePointManager.Expect100Continue = false;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;

                //se for protocolo HTTPS insere o certificado digital na requisição
                if (url.StartsWith("https"))
                {
                    ws.ClientCertificates.Add(certificado);
                }
                proxy_hom_pelotas.input cab = new proxy_hom_pelotas.input();

                cab.nfseCabecMsg = CABECALHO;
                cab.nfseDadosMsg = xmlUTF8;

                proxy_hom_pelotas.output saida = new proxy_hom_pelotas.output();
                saida = ws.CancelarNfse(cab);

                resposta = saida.outputXML;
            }

            Log.WriteLine("RESPOSTA\r\n" + resposta);

            xmlStrStream = new System.IO.MemoryStream(500 * 1024);

            bufferUTF8 = Encoding.UTF8.GetBytes(resposta);
            xmlStrStream.Write(bufferUTF8, 0, bufferUTF8.Length);
            xmlStrStream.Seek(0, System.IO.SeekOrigin.Begin);

            XmlSerializer sxr = new XmlSerializer(typeof(nfse_pelotas.CancelarNfseResposta));
            nfse_pelotas.CancelarNfseResposta resposta_obj = (nfse_pelotas.CancelarNfseResposta)sxr.Deserialize(xmlStrStream);

            // A successful cancellation answer is wrapped in RetCancelamento with one entry, and
            // its number is kept in gsNumeroNota as a side effect of this conversion.
            nfsetipos.CancelarNfseResposta rsp = ConverteCancelarNfseResposta(resposta_obj);

            xmlStrStream = new System.IO.MemoryStream(500 * 1024);

            XmlSerializer sr = new XmlSerializer(typeof(nfsetipos.CancelarNfseResposta));
            sr.Serialize(xmlStrStream, rsp);
            xmlStrStream.Seek(0, System.IO.SeekOrigin.Begin);
            bufferUTF8 = new byte[xmlStrStream.Length];
            xmlStrStream.Read(bufferUTF8, 0, (int)xmlStrStream.Length);
            resposta = Encoding.UTF8.GetString(bufferUTF8);
            Log.WriteLine("RESPOSTA convertida\r\n" + resposta);
        }


        #region Conversoes

        //Metodos para converter envio e resposta do plugin para o formato das classes nfsetipos (do webservice)
        //As classes definidas em nfsetipos (então na pasta nfsetipos) são compartilhadas com outras soluções de integração

        public nfse_pelotas.EnviarLoteRpsEnvio ConverteEnviarLoteRpsEnvio(nfsetipos.BeltaroEnviarLoteRpsEnvio orig)
        {
            // Field-by-field copy. The lot header gets the provider token and layout version 2.02,
            // and ListaRps is sized by QuantidadeRps rather than by the caller's list length: a
            // larger count throws IndexOutOfRangeException in the loop, and a smaller count drops
            // the trailing RPS. Optional parts such as RpsSubstituido, taker identification,
            // address and contact are created only when the caller supplied them.
            nfse_pelotas.EnviarLoteRpsEnvio enviarLoteRpsObj = new nfse_pelotas.EnviarLoteRpsEnvio();

            //Infelizmente como no original estes objetos não são inicializados no contrutor, então seria necessario inicializar tudo aqui, 
            //a estratégia utilizada foi pela da inicialização somente quando o campo existe no objeto passado.

            enviarLoteRpsObj.LoteRps = new nfse_pelotas.tcLoteRps();
            enviarLoteRpsObj.LoteRps.Id = orig.EnviarLoteRpsEnvio.LoteRps.Id;
            enviarLoteRpsObj.LoteRps.versao = "2.02";
            enviarLoteRpsObj.LoteRps.NumeroLote = orig.EnviarLoteRpsEnvio.LoteRps.NumeroLote;
            enviarLoteRpsObj.LoteRps.CpfCnpj = new nfse_pelotas.tcCpfCnpj();
            // Source enum value 0 is taken as Cpf and any other value as Cnpj, which assumes Cpf
            // is the first member of the nfsetipos enum.
            enviarLoteRpsObj.LoteRps.CpfCnpj.ItemElementName = orig.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.ItemElementName == 0 ? nfse_pelotas.ItemChoiceType.Cpf : nfse_pelotas.ItemChoiceType.Cnpj;
            enviarLoteRpsObj.LoteRps.CpfCnpj.Item = orig.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item;

            string cnpj_prest_lote = orig.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item; 
            // Looks up the "chave" entry for this CpfCnpj in integrador_nfse.xml. An unknown
            // CpfCnpj gives an empty string, which is still sent as Token.
            string chave_lote = CarregaTagIntegrador_nfse(cnpj_prest_lote, "chave");

            enviarLoteRpsObj.LoteRps.InscricaoMunicipal = orig.EnviarLoteRpsEnvio.LoteRps.InscricaoMunicipal;
            enviarLoteRpsObj.LoteRps.Token = chave_lote;
            enviarLoteRpsObj.LoteRps.QuantidadeRps = orig.EnviarLoteRpsEnvio.LoteRps.QuantidadeRps;
            enviarLoteRpsObj.LoteRps.ListaRps = new nfse_pelotas.tcDeclaracaoPrestacaoServico[enviarLoteRpsObj.LoteRps.QuantidadeRps];

            //cria lista dos RPS
            for (int i = 0; i < enviarLoteRpsObj.LoteRps.QuantidadeRps; i++)
            {
                enviarLoteRpsObj.LoteRps.ListaRps[i] = new nfse_pelotas.tcDeclaracaoPrestacaoServico();

                enviarLoteRpsObj.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico = new nfse_pelotas.tcInfDeclaracaoPrestacaoServico();

                nfse_pelotas.tcInfDeclaracaoPrestacaoServico rpsObj = enviarLoteRpsObj.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico;

                // Index i is used on the caller's ListaRps and, for ExigibilidadeISS 4, on
                // ComplementoServicos as well, so both need an entry at every index below
                // QuantidadeRps.
                nfsetipos.tcInfDeclaracaoPrestacaoServico rpsObjorig = orig.EnviarLoteRpsEnvio.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico;

                rpsObj.Rps = new nfse_pelotas.tcInfRps();

                nfse_pelotas.tcInfRps rpsObjInfRps = rpsObj.Rps;
                nfsetipos.tcInfRps rpsObjorigInfRps = rpsObjorig.Rps;

                rpsObj.Competencia = rpsObjorig.Competencia;

                rpsObj.Servico = new nfse_pelotas.tcDadosServico();

                nfse_pelotas.tcDadosServico servObj = rpsObj.Servico;
                nfsetipos.tcDadosServico servObjorig = rpsObjorig.Servico;

                // This Id goes on the Rps element that BeltaroEnviarLoteRps asks AssinaXML to sign
                // by tag name and Id attribute.
                rpsObjInfRps.Id = rpsObjorigInfRps.Id;

                rpsObjInfRps.IdentificacaoRps = new nfse_pelotas.tcIdentificacaoRps();

                rpsObjInfRps.IdentificacaoRps.Numero = rpsObjorigInfRps.IdentificacaoRps.Numero;
                rpsObjInfRps.IdentificacaoRps.Serie = rpsObjorigInfRps.IdentificacaoRps.Serie;
                rpsObjInfRps.IdentificacaoRps.Tipo = rpsObjorigInfRps.IdentificacaoRps.Tipo;

                rpsObjInfRps.DataEmissao = rpsObjorigInfRps.DataEmissao;

                rpsObjInfRps.Status = rpsObjorigInfRps.Status;

                // Present only when the caller set it, so an ordinary RPS serializes without
                // RpsSubstituido.
                if (rpsObjorigInfRps.RpsSubstituido != null)
                {
                    rpsObjInfRps.RpsSubstituido = new nfse_pelotas.tcIdentificacaoRps();
                    rpsObjInfRps.RpsSubstituido.Numero = rpsObjorigInfRps.RpsSubstituido.Numero;
                    rpsObjInfRps.RpsSubstituido.Serie = rpsObjorigInfRps.RpsSubstituido.Serie;
                    rpsObjInfRps.RpsSubstituido.Tipo = rpsObjorigInfRps.RpsSubstituido.Tipo;
                }

                // RegimeEspecialTributacao follows the caller's Specified flag. The other three
                // are plain values and are always sent.
                rpsObj.RegimeEspecialTributacaoSpecified = rpsObjorig.RegimeEspecialTributacaoSpecified;
                rpsObj.RegimeEspecialTributacao = rpsObjorig.RegimeEspecialTributacao;
                rpsObj.OptanteSimplesNacional = rpsObjorig.OptanteSimplesNacional;
                rpsObj.IncentivoFiscal = rpsObjorig.IncentivoFiscal;

                //Serviço

                servObj.Valores = new nfse_pelotas.tcValoresDeclaracaoServico();

                nfse_pelotas.tcValoresDeclaracaoServico rpsObjValores = servObj.Valores;
                nfsetipos.tcValoresDeclaracaoServico rpsObjorigValores = servObjorig.Valores;

                // Each optional amount is copied together with its Specified flag, so an amount
                // the caller left unspecified stays out of the XML even when it holds a nonzero
                // value. ValorServicos has no flag and is always sent.
                rpsObjValores.ValorServicos = rpsObjorigValores.ValorServicos;

                rpsObjValores.ValorDeducoes = rpsObjorigValores.ValorDeducoes;
                rpsObjValores.ValorDeducoesSpecified = rpsObjorigValores.ValorDeducoesSpecified;

                rpsObjValores.ValorPis = rpsObjorigValores.ValorPis;
                rpsObjValores.ValorPisSpecified = rpsObjorigValores.ValorPisSpecified;

                rpsObjValores.ValorCofins = rpsObjorigValores.ValorCofins;
                rpsObjValores.ValorCofinsSpecified = rpsObjorigValores.ValorCofinsSpecified;

                rpsObjValores.ValorInss = rpsObjorigValores.ValorInss;
                rpsObjValores.ValorInssSpecified = rpsObjorigValores.ValorInssSpecified;

                rpsObjValores.ValorIr = rpsObjorigValores.ValorIr;
                rpsObjValores.ValorIrSpecified = rpsObjorigValores.ValorIrSpecified;

                rpsObjValores.ValorCsll = rpsObjorigValores.ValorCsll;
                rpsObjValores.ValorCsllSpecified = rpsObjorigValores.ValorCsllSpecified;

                rpsObjValores.OutrasRetencoes = rpsObjorigValores.OutrasRetencoes;
                rpsObjValores.OutrasRetencoesSpecified = rpsObjorigValores.OutrasRetencoesSpecified;

                rpsObjValores.ValorIss = rpsObjorigValores.ValorIss;
                rpsObjValores.ValorIssSpecified = rpsObjorigValores.ValorIssSpecified;
                rpsObjValores.Aliquota = rpsObjorigValores.Aliquota;
                rpsObjValores.AliquotaSpecified = rpsObjorigValores.AliquotaSpecified;

                rpsObjValores.DescontoIncondicionado = rpsObjorigValores.DescontoIncondicionado;
                rpsObjValores.DescontoIncondicionadoSpecified = rpsObjorigValores.DescontoIncondicionadoSpecified;

                rpsObjValores.DescontoCondicionado = rpsObjorigValores.DescontoCondicionado;
                rpsObjValores.DescontoCondicionadoSpecified = rpsObjorigValores.DescontoCondicionadoSpecified;

                // IssRetido is always sent. ResponsavelRetencao and CodigoCnae below keep the
                // caller's Specified flags.
                servObj.IssRetido = servObjorig.IssRetido;
                servObj.ResponsavelRetencao = servObjorig.ResponsavelRetencao;
                servObj.ResponsavelRetencaoSpecified = servObjorig.ResponsavelRetencaoSpecified;

                servObj.ItemListaServico = servObjorig.ItemListaServico;

                servObj.CodigoCnae = servObjorig.CodigoCnae;
                servObj.CodigoCnaeSpecified = servObjorig.CodigoCnaeSpecified;

                servObj.CodigoTributacaoMunicipio = servObjorig.CodigoTributacaoMunicipio;
                servObj.Discriminacao = servObjorig.Discriminacao;
                servObj.CodigoMunicipio = servObjorig.CodigoMunicipio;

                // Copied here, but for ExigibilidadeISS 4 it may be replaced further down by the
                // value from ComplementoServicos.
                servObj.CodigoPais = servObjorig.CodigoPais;
                servObj.ExigibilidadeISS = servObjorig.ExigibilidadeISS;

                //município de incidência somente quando a exigibilidade for 1, 6 ou 7
                servObj.MunicipioIncidenciaSpecified = false;
                // The incidence municipality sent is the service's CodigoMunicipio, not any
                // incidence value the caller set. With ExigibilidadeISS 6 it is sent; with 2 it is
                // left out, because Specified stays false.
                if (servObjorig.ExigibilidadeISS == 1 || servObjorig.ExigibilidadeISS == 6 || servObjorig.ExigibilidadeISS == 7)
                {
                    servObj.MunicipioIncidenciaSpecified = true;
                    servObj.MunicipioIncidencia = servObjorig.CodigoMunicipio;
                }

                servObj.NumeroProcesso = servObjorig.NumeroProcesso;

                //Prestador
                rpsObj.Prestador = new nfse_pelotas.tcIdentificacaoPrestador();

                rpsObj.Prestador.CpfCnpj = new nfse_pelotas.tcCpfCnpj();
                // Same 0-means-Cpf mapping as the lot header.
                rpsObj.Prestador.CpfCnpj.ItemElementName = rpsObjorig.Prestador.CpfCnpj.ItemElementName == 0 ? nfse_pelotas.ItemChoiceType.Cpf : nfse_pelotas.ItemChoiceType.Cnpj;
                rpsObj.Prestador.CpfCnpj.Item = rpsObjorig.Prestador.CpfCnpj.Item;
                rpsObj.Prestador.InscricaoMunicipal = rpsObjorig.Prestador.InscricaoMunicipal;

                //Tomador
                rpsObj.Tomador = new nfse_pelotas.tcDadosTomador();

                nfse_pelotas.tcDadosTomador tomadorObj = rpsObj.Tomador;
                nfsetipos.tcDadosTomador tomadorObjorig = rpsObjorig.Tomador;

                // A taker without identification, for example one known only by name, goes out
                // with just RazaoSocial plus any address or contact.
                if (tomadorObjorig.IdentificacaoTomador != null)
                {
                    tomadorObj.IdentificacaoTomador = new nfse_pelotas.tcIdentificacaoTomador();

                    if (tomadorObjorig.IdentificacaoTomador.CpfCnpj != null)
                    {
                        tomadorObj.IdentificacaoTomador.CpfCnpj = new nfse_pelotas.tcCpfCnpj();
                        tomadorObj.IdentificacaoTomador.CpfCnpj.ItemElementName = tomadorObjorig.IdentificacaoTomador.CpfCnpj.ItemElementName == 0 ? nfse_pelotas.ItemChoiceType.Cpf : nfse_pelotas.ItemChoiceType.Cnpj;
                        tomadorObj.IdentificacaoTomador.CpfCnpj.Item = tomadorObjorig.IdentificacaoTomador.CpfCnpj.Item;
                    }

                    tomadorObj.IdentificacaoTomador.InscricaoMunicipal = tomadorObjorig.IdentificacaoTomador.InscricaoMunicipal;
                }

                tomadorObj.RazaoSocial = tomadorObjorig.RazaoSocial;

                //dados do exterior quando o tomador for de fora do pais

                if (servObj.ExigibilidadeISS == 4)
                {
                    // Reads orig.ComplementoServicos[i], so for ExigibilidadeISS 4 that array
                    // needs an entry at the same index as the RPS. The value is boxed to object
                    // before the null test.
                    if ((object)orig.ComplementoServicos[i].Servico.CodigoPais != null)
                        servObj.CodigoPais = orig.ComplementoServicos[i].Servico.CodigoPais;
                }

                // The address is copied only when present, and CodigoMunicipio keeps its Specified
                // flag.
                if (tomadorObjorig.Endereco != null)
                {
                    tomadorObj.Endereco = new nfse_pelotas.tcEndereco();

                    tomadorObj.Endereco.Endereco = tomadorObjorig.Endereco.Endereco;
                    tomadorObj.Endereco.Numero = tomadorObjorig.Endereco.Numero;
                    tomadorObj.Endereco.Complemento = tomadorObjorig.Endereco.Complemento;
                    tomadorObj.Endereco.Bairro = tomadorObjorig.Endereco.Bairro;
                    tomadorObj.Endereco.CodigoMunicipioSpecified = tomadorObjorig.Endereco.CodigoMunicipioSpecified;
                    tomadorObj.Endereco.CodigoMunicipio = tomadorObjorig.Endereco.CodigoMunicipio;
                    tomadorObj.Endereco.Uf = tomadorObjorig.Endereco.Uf;
                    tomadorObj.Endereco.Cep = tomadorObjorig.Endereco.Cep;
                }

                //contato do tomador
                if (tomadorObjorig.Contato != null)
                {
                    tomadorObj.Contato = new nfse_pelotas.tcContato();

                    tomadorObj.Contato.Telefone = tomadorObjorig.Contato.Telefone;
                    tomadorObj.Contato.Email = tomadorObjorig.Contato.Email;
                }

                // Left null, so the serializer omits Intermediario even when the caller supplied
                // one.
                rpsObj.Intermediario = null;

            }

            return enviarLoteRpsObj;
        }

        /// <summary>
        /// Builds a SubstituicaoNfse that pairs a cancellation request for the invoice produced by
        /// the replaced RPS with a replacement RPS. The invoice number comes from a lotes file
        /// through BuscaNFporRPS, and the substitution and cancellation Ids are built from the
        /// lot's CpfCnpj. Cpf or Cnpj is chosen by text length rather than by the caller's
        /// ItemElementName. Because the loop writes every RPS into the same single Rps object, only
        /// the last RPS of the lot is sent.
        /// </summary>
        private nfse_pelotas.SubstituirNfseEnvio ConverteSubstituirNfse(nfsetipos.BeltaroEnviarLoteRpsEnvio orig)
        {
            // o ultimo rps deste lote, normalmente é somente 1 rps

            nfse_pelotas.SubstituirNfseEnvio enviarSubNfseObj = new nfse_pelotas.SubstituirNfseEnvio();

            enviarSubNfseObj.SubstituicaoNfse = new nfse_pelotas.SubstituirNfseEnvioSubstituicaoNfse();

            // With lot CpfCnpj "111" this gives "Substituicao_111", the same for every
            // substitution by that provider. This is the Id under which AssinaXML is asked to sign
            // SubstituicaoNfse.
            enviarSubNfseObj.SubstituicaoNfse.Id =  "Substituicao_" + orig.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item;

            enviarSubNfseObj.SubstituicaoNfse.Pedido = new nfse_pelotas.tcPedidoCancelamento();
            enviarSubNfseObj.SubstituicaoNfse.Pedido.InfPedidoCancelamento = new nfse_pelotas.tcInfPedidoCancelamento();
            enviarSubNfseObj.SubstituicaoNfse.Pedido.InfPedidoCancelamento.IdentificacaoNfse = new nfse_pelotas.tcIdentificacaoNfse();

            string nnota = "";
            // A non-empty SerieNFSe setting for the provider replaces the replaced RPS's serie in
            // the lookup key. For RpsSubstituido 14 with serie "A", the lookup reads
            // "lotes\111.14.U" when SerieNFSe is "U" and "lotes\111.14.A" when the setting is
            // empty.
            string Serie_NFSe = Funcoes.FunGenericas.BuscaComplementosConfigurador(orig.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item, "SerieNFSe");

            if (Serie_NFSe != "")
            {
                nnota = BuscaNFporRPS(orig.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item, orig.EnviarLoteRpsEnvio.LoteRps.ListaRps[0].InfDeclaracaoPrestacaoServico.Rps.RpsSubstituido.Numero, Serie_NFSe);
            }
            else
            {
                nnota = BuscaNFporRPS(orig.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item, orig.EnviarLoteRpsEnvio.LoteRps.ListaRps[0].InfDeclaracaoPrestacaoServico.Rps.RpsSubstituido.Numero, orig.EnviarLoteRpsEnvio.LoteRps.ListaRps[0].InfDeclaracaoPrestacaoServico.Rps.RpsSubstituido.Serie);
            }


            // When the file is missing or its line is blank, nnota is empty (or null for an empty
            // file), and the request is still built and sent with that number; BuscaNFporRPS only
            // logs the problem.
            enviarSubNfseObj.SubstituicaoNfse.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero = nnota;
            enviarSubNfseObj.SubstituicaoNfse.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CodigoMunicipio = orig.EnviarLoteRpsEnvio.LoteRps.ListaRps[0].InfDeclaracaoPrestacaoServico.Servico.CodigoMunicipio;
            enviarSubNfseObj.SubstituicaoNfse.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj = new nfse_pelotas.tcCpfCnpj();
            // Length decides. Exactly 14 characters give Cnpj, and any other length, such as 11,
            // gives Cpf, so a formatted text with dots and slashes is also treated as Cpf.
            if (orig.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item.Length == 14)
            {
                enviarSubNfseObj.SubstituicaoNfse.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.ItemElementName = nfse_pelotas.ItemChoiceType.Cnpj;
                enviarSubNfseObj.SubstituicaoNfse.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.Item = orig.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item;
            }
            else
            {
                enviarSubNfseObj.SubstituicaoNfse.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.ItemElementName = nfse_pelotas.ItemChoiceType.Cpf;
                enviarSubNfseObj.SubstituicaoNfse.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.Item = orig.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item;
            }

            string cnpj_prestlote_ssn = orig.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item; 
            
            // Same token lookup as for lot sends; an unknown provider gives an empty Token.
            string chavessn = CarregaTagIntegrador_nfse(cnpj_prestlote_ssn, "chave");

            enviarSubNfseObj.SubstituicaoNfse.Pedido.InfPedidoCancelamento.IdentificacaoNfse.InscricaoMunicipal = orig.EnviarLoteRpsEnvio.LoteRps.InscricaoMunicipal;
            enviarSubNfseObj.SubstituicaoNfse.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Token = chavessn;

            enviarSubNfseObj.SubstituicaoNfse.Pedido.InfPedidoCancelamento.CodigoCancelamentoSpecified = true;
            // The cancellation code is hard-coded to 1 with its Specified flag set, so a
            // substitution always sends this code, whatever the caller holds.
            enviarSubNfseObj.SubstituicaoNfse.Pedido.InfPedidoCancelamento.CodigoCancelamento = 1;
            // Also per provider: "Cancelamento_111" for CpfCnpj "111". This is the Id the
            // InfPedidoCancelamento signature refers to.
            enviarSubNfseObj.SubstituicaoNfse.Pedido.InfPedidoCancelamento.Id = "Cancelamento_" + orig.EnviarLoteRpsEnvio.LoteRps.CpfCnpj.Item;

            enviarSubNfseObj.SubstituicaoNfse.Rps = new nfse_pelotas.tcDeclaracaoPrestacaoServico();

            enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico = new nfse_pelotas.tcInfDeclaracaoPrestacaoServico();

            // Each pass overwrites the fields of the same SubstituicaoNfse.Rps, so after the loop
            // it describes the last RPS. A QuantidadeRps larger than ListaRps throws.
            for (int i = 0; i < orig.EnviarLoteRpsEnvio.LoteRps.QuantidadeRps; i++)
            {
                nfsetipos.tcInfRps rpsObjorigInfRps = orig.EnviarLoteRpsEnvio.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico.Rps;
                nfsetipos.tcInfDeclaracaoPrestacaoServico rpsObjorig = orig.EnviarLoteRpsEnvio.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico;

                // Numero and Serie are joined with no separator: Numero "15" and Serie "A" give Id
                // "rps15A". Numero "1" with Serie "5A" would give the same Id.
                String numrps = rpsObjorigInfRps.IdentificacaoRps.Numero + rpsObjorigInfRps.IdentificacaoRps.Serie;

                enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Id = "rps" + numrps;

                enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Rps = new nfse_pelotas.tcInfRps();

                enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Rps.IdentificacaoRps = new nfse_pelotas.tcIdentificacaoRps();

                enviarSubNfseObj.SubstituicaoNfse.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero = nnota;

                enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Rps.IdentificacaoRps.Numero = rpsObjorigInfRps.IdentificacaoRps.Numero;
                enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Rps.IdentificacaoRps.Serie = rpsObjorigInfRps.IdentificacaoRps.Serie;
                enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Rps.IdentificacaoRps.Tipo = rpsObjorigInfRps.IdentificacaoRps.Tipo;

                enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Rps.DataEmissao = rpsObjorigInfRps.DataEmissao;

                enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Rps.Status = rpsObjorigInfRps.Status;

                enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Competencia = rpsObjorig.Competencia;

                enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.RegimeEspecialTributacaoSpecified = rpsObjorig.RegimeEspecialTributacaoSpecified;
                enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.RegimeEspecialTributacao = rpsObjorig.RegimeEspecialTributacao;
                enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.OptanteSimplesNacional = rpsObjorig.OptanteSimplesNacional;
                enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.IncentivoFiscal = rpsObjorig.IncentivoFiscal;

                enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Servico = new nfse_pelotas.tcDadosServico();

                enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Servico.Valores = new nfse_pelotas.tcValoresDeclaracaoServico();

                nfse_pelotas.tcValoresDeclaracaoServico rpsObjValores = enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Servico.Valores;
                nfse_pelotas.tcDadosServico servObj = enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Servico;
                nfsetipos.tcDadosServico servObjorig = rpsObjorig.Servico;
                nfsetipos.tcValoresDeclaracaoServico rpsObjorigValores = orig.EnviarLoteRpsEnvio.LoteRps.ListaRps[i].InfDeclaracaoPrestacaoServico.Servico.Valores;

                rpsObjValores.ValorServicos = rpsObjorigValores.ValorServicos;

                // From here on, most optional amounts are sent whatever the caller's flags say,
                // zeros included. ValorIss is never sent, because its flag is forced false, and
                // Aliquota alone follows the caller's flag.
                rpsObjValores.ValorDeducoesSpecified = true;
                rpsObjValores.ValorDeducoes = rpsObjorigValores.ValorDeducoes;

                rpsObjValores.ValorPisSpecified = true;
                rpsObjValores.ValorPis = rpsObjorigValores.ValorPis;

                rpsObjValores.ValorCofinsSpecified = true;
                rpsObjValores.ValorCofins = rpsObjorigValores.ValorCofins;

                rpsObjValores.ValorInssSpecified = true;
                rpsObjValores.ValorInss = rpsObjorigValores.ValorInss;

                rpsObjValores.ValorIrSpecified = true;
                rpsObjValores.ValorIr = rpsObjorigValores.ValorIr;

                rpsObjValores.ValorCsllSpecified = true;
                rpsObjValores.ValorCsll = rpsObjorigValores.ValorCsll;

                rpsObjValores.OutrasRetencoesSpecified = true;
                rpsObjValores.OutrasRetencoes = rpsObjorigValores.OutrasRetencoes;

                rpsObjValores.ValorIssSpecified = false;
                rpsObjValores.ValorIss = rpsObjorigValores.ValorIss;

                rpsObjValores.AliquotaSpecified = rpsObjorigValores.AliquotaSpecified;
                rpsObjValores.Aliquota = rpsObjorigValores.Aliquota;

                rpsObjValores.DescontoIncondicionadoSpecified = true;
                rpsObjValores.DescontoIncondicionado = rpsObjorigValores.DescontoIncondicionado;

                rpsObjValores.DescontoCondicionadoSpecified = true;
                rpsObjValores.DescontoCondicionado = rpsObjorigValores.DescontoCondicionado;

                servObj.IssRetido = servObjorig.IssRetido;


                // ResponsavelRetencao is sent only when IssRetido is 1, and a 0 is turned into 1.
                // IssRetido 1 with ResponsavelRetencao 0 sends 1; IssRetido 2 sends none.
                if (enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Servico.IssRetido == 1)
                {
                    servObj.ResponsavelRetencaoSpecified = true;
                    servObj.ResponsavelRetencao = servObjorig.ResponsavelRetencao;

                    if (servObj.ResponsavelRetencao==0)
                    {
                        servObj.ResponsavelRetencao = 1;
                    }

                }
                else
                {
                    servObj.ResponsavelRetencaoSpecified = false;
                }

                servObj.ItemListaServico = servObjorig.ItemListaServico;

                servObj.CodigoCnaeSpecified = servObjorig.CodigoCnaeSpecified;
                servObj.CodigoCnae = servObjorig.CodigoCnae;

                servObj.CodigoTributacaoMunicipio = servObjorig.CodigoTributacaoMunicipio;
                servObj.Discriminacao = servObjorig.Discriminacao;
                servObj.CodigoMunicipio = servObjorig.CodigoMunicipio;

                servObj.CodigoPais = servObjorig.CodigoPais;
                servObj.ExigibilidadeISS = servObjorig.ExigibilidadeISS;


                // The incidence municipality is always the service's CodigoMunicipio. Its flag is
                // forced on when that code is positive and otherwise follows the caller's flag, so
                // a code of 0 is sent only if the caller marked it.
                servObj.MunicipioIncidencia = servObjorig.CodigoMunicipio;

                if (servObjorig.CodigoMunicipio > 0)
                {
                    servObj.MunicipioIncidenciaSpecified = true;
                }
                else
                {
                    servObj.MunicipioIncidenciaSpecified = servObjorig.MunicipioIncidenciaSpecified;
                }


                // Only Ambiente "h" gets this override with the hard-coded municipality code. A
                // value that is neither "p" nor "h" goes to the homologation proxy in
                // BeltaroEnviarLoteRps but keeps the service's own code here.
                if (orig.Ambiente == "h")
                {
                    servObj.MunicipioIncidenciaSpecified = true;
                    servObj.MunicipioIncidencia = 3504800;
                }

                servObj.NumeroProcesso = servObjorig.NumeroProcesso;

                enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Prestador = new nfse_pelotas.tcIdentificacaoPrestador();

                enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Prestador.InscricaoMunicipal = rpsObjorig.Prestador.InscricaoMunicipal;
                enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Prestador.CpfCnpj = new nfse_pelotas.tcCpfCnpj();

                // Same length rule as for the cancellation request: 14 characters give Cnpj, any
                // other length gives Cpf.
                if (rpsObjorig.Prestador.CpfCnpj.Item.Length == 14)
                {
                    enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Prestador.CpfCnpj.ItemElementName = nfse_pelotas.ItemChoiceType.Cnpj;
                    enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Prestador.CpfCnpj.Item = rpsObjorig.Prestador.CpfCnpj.Item;
                }
                else
                {
                    enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Prestador.CpfCnpj.ItemElementName = nfse_pelotas.ItemChoiceType.Cpf;
                    enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Prestador.CpfCnpj.Item = rpsObjorig.Prestador.CpfCnpj.Item;
                }

                // A taker counted as foreign keeps RazaoSocial, address and contact but loses
                // IdentificacaoTomador.
                string estrangeiro = "N";

                if (rpsObjorig.Tomador != null)
                {
                    if (rpsObjorig.Tomador.Endereco != null)
                    {
                        // Upper-casing makes "ex" count as well. A taker with an address but a
                        // null Uf throws NullReferenceException here.
                        if (rpsObjorig.Tomador.Endereco.Uf.ToUpper().Equals("EX"))
                        {
                            estrangeiro = "S";
                        }

                    }

                    Log.WriteLine("Estrangeiro=> " + estrangeiro);

                    // The Tomador object is created whenever the caller has a taker, even a
                    // foreign one that has nothing but a name.
                    enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Tomador = new nfse_pelotas.tcDadosTomador();

                    //só segue os dados de cadastro do tomador se nao for de fora do pais


                    if (estrangeiro.Equals("N"))
                    {
                        if (rpsObjorig.Tomador.IdentificacaoTomador != null)
                        {
                            enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Tomador.IdentificacaoTomador = new nfse_pelotas.tcIdentificacaoTomador();


                            if (rpsObjorig.Tomador.IdentificacaoTomador.CpfCnpj != null)
                            {
                                enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Tomador.IdentificacaoTomador.CpfCnpj = new nfse_pelotas.tcCpfCnpj();

                                if (rpsObjorig.Tomador.IdentificacaoTomador.CpfCnpj.Item.Length == 14)
                                {
                                    enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Tomador.IdentificacaoTomador.CpfCnpj.ItemElementName = nfse_pelotas.ItemChoiceType.Cnpj;
                                    enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Tomador.IdentificacaoTomador.CpfCnpj.Item = rpsObjorig.Tomador.IdentificacaoTomador.CpfCnpj.Item;
                                }
                                else
                                {

                                    enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Tomador.IdentificacaoTomador.CpfCnpj.ItemElementName = nfse_pelotas.ItemChoiceType.Cpf;
                                    enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Tomador.IdentificacaoTomador.CpfCnpj.Item = rpsObjorig.Tomador.IdentificacaoTomador.CpfCnpj.Item;
                                }

                            }

                            enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Tomador.IdentificacaoTomador.InscricaoMunicipal = rpsObjorig.Tomador.IdentificacaoTomador.InscricaoMunicipal;
                        }
                    }

                    enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Tomador.RazaoSocial = rpsObjorig.Tomador.RazaoSocial;


                    if (rpsObjorig.Tomador.Endereco != null)
                    {
                        enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Tomador.Endereco = new nfse_pelotas.tcEndereco();

                        enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Tomador.Endereco.Endereco = rpsObjorig.Tomador.Endereco.Endereco;
                        enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Tomador.Endereco.Numero = rpsObjorig.Tomador.Endereco.Numero;
                        enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Tomador.Endereco.Complemento = rpsObjorig.Tomador.Endereco.Complemento;
                        enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Tomador.Endereco.Bairro = rpsObjorig.Tomador.Endereco.Bairro;
                        enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Tomador.Endereco.CodigoMunicipioSpecified = rpsObjorig.Tomador.Endereco.CodigoMunicipioSpecified;
                        enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Tomador.Endereco.CodigoMunicipio = rpsObjorig.Tomador.Endereco.CodigoMunicipio;
                        enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Tomador.Endereco.Uf = rpsObjorig.Tomador.Endereco.Uf;

                        enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Tomador.Endereco.Cep = rpsObjorig.Tomador.Endereco.Cep;

                        // The country code defaults to the text "1058" and is replaced only when
                        // the caller marks CodigoPais as specified and nonzero. 249 gives "249";
                        // an unspecified or zero code keeps "1058".
                        enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Tomador.Endereco.CodigoPais = "1058";
                        if (rpsObjorig.Tomador.Endereco.CodigoPaisSpecified)
                        {
                            if (rpsObjorig.Tomador.Endereco.CodigoPais != 0)
                            {
                                enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Tomador.Endereco.CodigoPais = Convert.ToString(rpsObjorig.Tomador.Endereco.CodigoPais);
                            }
                        }
                    }

                    // Email and telephone are copied only when the caller supplied a contact.
                    if (rpsObjorig.Tomador.Contato != null)
                    {
                        enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Tomador.Contato = new nfse_pelotas.tcContato();

                        enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Tomador.Contato.Email = rpsObjorig.Tomador.Contato.Email;
                        enviarSubNfseObj.SubstituicaoNfse.Rps.InfDeclaracaoPrestacaoServico.Tomador.Contato.Telefone = rpsObjorig.Tomador.Contato.Telefone;
                    }
                }
            }


            return enviarSubNfseObj;
        }

        /// <summary>
        /// Reads integrador_nfse.xml from the current directory on every call, with no caching, and
        /// expects the entries under the document's second top-level node. Each entry's first child
        /// is compared with cnpj; on a match, the following siblings are scanned and the text of
        /// the last one whose local name equals tag is kept. A later matching entry overrides an
        /// earlier one, and no match returns an empty string.
        /// </summary>
        public static string CarregaTagIntegrador_nfse(string cnpj, string tag)
        {
            XmlDocument integrador_doc = new XmlDocument();
            integrador_doc.Load("integrador_nfse.xml");

            // When the file starts with an XML declaration, this is the root element. Without a
            // declaration, FirstChild is already the root and NextSibling is null, so the foreach
            // below throws.
            XmlNode no_ent = integrador_doc.FirstChild.NextSibling;

            String valor = "";

            foreach (XmlNode n in no_ent)
            {
                XmlNode no_aux = n.FirstChild;
                // Exact, case-sensitive text match. An entry with no children makes no_aux null
                // and throws here.
                if (no_aux.InnerText.Equals(cnpj))
                {
                    no_aux = no_aux.NextSibling;

                    while (no_aux != null)
                    {
                        // An entry whose children are a cnpj of "111" followed by a chave element
                        // returns that element's text for tag "chave". Tags are compared by
                        // LocalName, so a namespace prefix in the file does not matter.
                        if (no_aux.LocalName.Equals(tag))
                            valor = no_aux.InnerText;

                        no_aux = no_aux.NextSibling;
                    }
                }
            }

            return valor;
        }

        /// <summary>
        /// Rebuilds the shared answer item by item, keeping the same positions. An element name
        /// outside the four handled leaves a null item and the enum's default value at that index.
        /// Finding a Protocolo item also stores it in the protocolo field.
        /// </summary>
        private nfsetipos.EnviarLoteRpsResposta ConverteEnviarLoteRpsResposta(nfse_pelotas.EnviarLoteRpsResposta orig)
        {
            nfsetipos.EnviarLoteRpsResposta EnviarLoteRpsResposta1 = new nfsetipos.EnviarLoteRpsResposta();

            //conversão do ListaMensagemRetorno
            EnviarLoteRpsResposta1.Items = new object[orig.Items.Length];
            EnviarLoteRpsResposta1.ItemsElementName = new nfsetipos.ItemsChoiceType3[orig.Items.Length];

            for (int i = 0; i < orig.Items.Length; i++)
            {
                if (orig.ItemsElementName[i] == nfse_pelotas.ItemsChoiceType3.NumeroLote)
                {
                    EnviarLoteRpsResposta1.ItemsElementName[i] = nfsetipos.ItemsChoiceType3.NumeroLote;
                    EnviarLoteRpsResposta1.Items[i] = orig.Items[i];
                }
                else if (orig.ItemsElementName[i] == nfse_pelotas.ItemsChoiceType3.DataRecebimento)
                {
                    EnviarLoteRpsResposta1.ItemsElementName[i] = nfsetipos.ItemsChoiceType3.DataRecebimento;
                    EnviarLoteRpsResposta1.Items[i] = orig.Items[i];
                }
                else if (orig.ItemsElementName[i] == nfse_pelotas.ItemsChoiceType3.Protocolo)
                {
                    EnviarLoteRpsResposta1.ItemsElementName[i] = nfsetipos.ItemsChoiceType3.Protocolo;
                    EnviarLoteRpsResposta1.Items[i] = orig.Items[i];
                    // The cast assumes the Protocolo item holds a string; the value is kept on the
                    // instance until the next conversion overwrites it.
                    protocolo = (string)orig.Items[i];
                }
                else if (orig.ItemsElementName[i] == nfse_pelotas.ItemsChoiceType3.ListaMensagemRetorno)
                {
                    EnviarLoteRpsResposta1.ItemsElementName[i] = nfsetipos.ItemsChoiceType3.ListaMensagemRetorno;
                    EnviarLoteRpsResposta1.Items[i] = new nfsetipos.ListaMensagemRetorno();
                    ConverteListaMensagemRetorno((nfse_pelotas.ListaMensagemRetorno)orig.Items[i], (nfsetipos.ListaMensagemRetorno)EnviarLoteRpsResposta1.Items[i]);
                }
            }

            return EnviarLoteRpsResposta1;
        }

        public nfse_pelotas.ConsultarLoteRpsEnvio ConverteConsultarLoteRpsEnvio(nfsetipos.BeltaroConsultarLoteRpsEnvio orig)
        {
            // Lot lookup request: the provider identity with the 0-means-Cpf mapping, the token
            // from integrador_nfse.xml and the protocol text unchanged.
            nfse_pelotas.ConsultarLoteRpsEnvio enviarLoteRpsObj = new nfse_pelotas.ConsultarLoteRpsEnvio();

            enviarLoteRpsObj.Prestador = new nfse_pelotas.tcIdentificacaoPrestador();

            enviarLoteRpsObj.Prestador.CpfCnpj = new nfse_pelotas.tcCpfCnpj();
            enviarLoteRpsObj.Prestador.CpfCnpj.ItemElementName = orig.ConsultarLoteRpsEnvio.Prestador.CpfCnpj.ItemElementName == 0 ? nfse_pelotas.ItemChoiceType.Cpf : nfse_pelotas.ItemChoiceType.Cnpj;
            enviarLoteRpsObj.Prestador.CpfCnpj.Item = orig.ConsultarLoteRpsEnvio.Prestador.CpfCnpj.Item;

            string cnpj_prest_lote = orig.ConsultarLoteRpsEnvio.Prestador.CpfCnpj.Item; 
            string chave_lote = CarregaTagIntegrador_nfse(cnpj_prest_lote, "chave");

            enviarLoteRpsObj.Prestador.InscricaoMunicipal = orig.ConsultarLoteRpsEnvio.Prestador.InscricaoMunicipal;
            enviarLoteRpsObj.Prestador.Token = chave_lote;
            
            enviarLoteRpsObj.Protocolo = orig.ConsultarLoteRpsEnvio.Protocolo;

            return enviarLoteRpsObj;
        }

        /// <summary>
        /// Copies Situacao and converts Item according to its runtime type: messages, lot messages
        /// or a list of CompNfse. Any other type leaves Item null, and a null Item throws on
        /// GetType.
        /// </summary>
        public nfsetipos.ConsultarLoteRpsResposta ConverteConsultarLoteRpsResposta(nfse_pelotas.ConsultarLoteRpsResposta orig)
        {
            nfsetipos.ConsultarLoteRpsResposta resposta_obj = new nfsetipos.ConsultarLoteRpsResposta();

            resposta_obj.Situacao = orig.Situacao;

            if (orig.Item.GetType() == typeof(nfse_pelotas.ListaMensagemRetorno))
            {
                resposta_obj.Item = new nfsetipos.ListaMensagemRetorno();

                ConverteListaMensagemRetorno((nfse_pelotas.ListaMensagemRetorno)orig.Item, (nfsetipos.ListaMensagemRetorno)resposta_obj.Item);
            }

            if (orig.Item.GetType() == typeof(nfse_pelotas.ListaMensagemRetornoLote))
            {
                resposta_obj.Item = new nfsetipos.ListaMensagemRetornoLote();

                ConverteListaMensagemRetornoLote((nfse_pelotas.ListaMensagemRetornoLote)orig.Item, (nfsetipos.ListaMensagemRetornoLote)resposta_obj.Item);
            }
            else if (orig.Item.GetType() == typeof(nfse_pelotas.ConsultarLoteRpsRespostaListaNfse))
            {
                resposta_obj.Item = new nfsetipos.ConsultarLoteRpsRespostaListaNfse();

                nfse_pelotas.ConsultarLoteRpsRespostaListaNfse listaNfse = (nfse_pelotas.ConsultarLoteRpsRespostaListaNfse)orig.Item;

                ((nfsetipos.ConsultarLoteRpsRespostaListaNfse)resposta_obj.Item).CompNfse = ConverteListaCompNfse(listaNfse.CompNfse);
            }

            return resposta_obj;
        }

        /// <summary>
        /// RPS lookup request: the provider identity with its token, plus Numero, Serie and Tipo
        /// copied unchanged.
        /// </summary>
        public nfse_pelotas.ConsultarNfseRpsEnvio ConverteConsultarNfseRpsEnvio(nfsetipos.BeltaroConsultarNfseRpsEnvio orig)
        {
            nfse_pelotas.ConsultarNfseRpsEnvio enviar = new nfse_pelotas.ConsultarNfseRpsEnvio();

            enviar.Prestador = new nfse_pelotas.tcIdentificacaoPrestador();
            enviar.Prestador.CpfCnpj = new nfse_pelotas.tcCpfCnpj();
            enviar.Prestador.CpfCnpj.ItemElementName = orig.ConsultarNfseRpsEnvio.Prestador.CpfCnpj.ItemElementName == 0 ? nfse_pelotas.ItemChoiceType.Cpf : nfse_pelotas.ItemChoiceType.Cnpj;
            enviar.Prestador.CpfCnpj.Item = orig.ConsultarNfseRpsEnvio.Prestador.CpfCnpj.Item;

            string cnpj_prest_ncnpr = orig.ConsultarNfseRpsEnvio.Prestador.CpfCnpj.Item; 
            string chave_ncnpr = CarregaTagIntegrador_nfse(cnpj_prest_ncnpr, "chave");

            enviar.Prestador.InscricaoMunicipal = orig.ConsultarNfseRpsEnvio.Prestador.InscricaoMunicipal;
            enviar.Prestador.Token = chave_ncnpr;

            enviar.IdentificacaoRps = new nfse_pelotas.tcIdentificacaoRps();
            enviar.IdentificacaoRps.Numero = orig.ConsultarNfseRpsEnvio.IdentificacaoRps.Numero;
            enviar.IdentificacaoRps.Serie = orig.ConsultarNfseRpsEnvio.IdentificacaoRps.Serie;
            enviar.IdentificacaoRps.Tipo = orig.ConsultarNfseRpsEnvio.IdentificacaoRps.Tipo;

            return enviar;
        }

        /// <summary>
        /// Converts either messages or a single CompNfse. Unlike ConverteListaCompNfse, this path
        /// leaves Nfse.versao unset. A null Item throws on GetType.
        /// </summary>
        public nfsetipos.ConsultarNfseRpsResposta ConverteConsultarNfseRpsResposta(nfse_pelotas.ConsultarNfseRpsResposta orig)
        {
            nfsetipos.ConsultarNfseRpsResposta resposta_obj = new nfsetipos.ConsultarNfseRpsResposta();

            if (orig.Item.GetType() == typeof(nfse_pelotas.ListaMensagemRetorno))
            {
                resposta_obj.Item = new nfsetipos.ListaMensagemRetorno();

                ConverteListaMensagemRetorno((nfse_pelotas.ListaMensagemRetorno)orig.Item, (nfsetipos.ListaMensagemRetorno)resposta_obj.Item);
            }
            if (orig.Item.GetType() == typeof(nfse_pelotas.tcCompNfse))
            {
                nfsetipos.tcCompNfse CompNfse1 = new nfsetipos.tcCompNfse();

                CompNfse1.Nfse = new nfsetipos.tcNfse();
                CompNfse1.Nfse.InfNfse = new nfsetipos.tcInfNfse();
                nfse_pelotas.tcInfNfse nfseOrig = ((nfse_pelotas.tcCompNfse)orig.Item).Nfse.InfNfse;
                nfsetipos.tcInfNfse nfseDest = CompNfse1.Nfse.InfNfse;

                ConverteNfse(nfseOrig, nfseDest);

                resposta_obj.Item = CompNfse1;
            }
            return resposta_obj;
        }

        /// <summary>
        /// Range lookup request: the provider with its token, plus the first and last invoice
        /// numbers and the page, all copied unchanged.
        /// </summary>
        public nfse_pelotas.ConsultarNfseFaixaEnvio ConverteConsultarNfseEnvio(nfsetipos.BeltaroConsultarNfseEnvio orig)
        {
            nfse_pelotas.ConsultarNfseFaixaEnvio enviar = new nfse_pelotas.ConsultarNfseFaixaEnvio();

            enviar.Prestador = new nfse_pelotas.tcIdentificacaoPrestador();
            enviar.Prestador.CpfCnpj = new nfse_pelotas.tcCpfCnpj();
            enviar.Prestador.CpfCnpj.ItemElementName = orig.ConsultarNfseFaixaEnvio.Prestador.CpfCnpj.ItemElementName == 0 ? nfse_pelotas.ItemChoiceType.Cpf : nfse_pelotas.ItemChoiceType.Cnpj;
            enviar.Prestador.CpfCnpj.Item = orig.ConsultarNfseFaixaEnvio.Prestador.CpfCnpj.Item;

            string cnpj_prest_cnf = orig.ConsultarNfseFaixaEnvio.Prestador.CpfCnpj.Item; 
            string chave_cnf = CarregaTagIntegrador_nfse(cnpj_prest_cnf, "chave");

            enviar.Prestador.InscricaoMunicipal = orig.ConsultarNfseFaixaEnvio.Prestador.InscricaoMunicipal;
            enviar.Prestador.Token = chave_cnf;

            enviar.Faixa = new nfse_pelotas.ConsultarNfseFaixaEnvioFaixa();
            enviar.Faixa.NumeroNfseInicial = orig.ConsultarNfseFaixaEnvio.Faixa.NumeroNfseInicial;
            enviar.Faixa.NumeroNfseFinal = orig.ConsultarNfseFaixaEnvio.Faixa.NumeroNfseFinal;

            enviar.Pagina = orig.ConsultarNfseFaixaEnvio.Pagina;

            return enviar;
        }

        public nfsetipos.ConsultarNfseFaixaResposta ConverteConsultarNfseResposta(nfse_pelotas.ConsultarNfseFaixaResposta orig)
        {
            nfsetipos.ConsultarNfseFaixaResposta resposta_obj = new nfsetipos.ConsultarNfseFaixaResposta();

            if (orig.Item.GetType() == typeof(nfse_pelotas.ListaMensagemRetorno))
            {
                resposta_obj.Item = new nfsetipos.ListaMensagemRetorno();

                ConverteListaMensagemRetorno((nfse_pelotas.ListaMensagemRetorno)orig.Item, (nfsetipos.ListaMensagemRetorno)resposta_obj.Item);
            }
            if (orig.Item.GetType() == typeof(nfse_pelotas.ConsultarNfseFaixaRespostaListaNfse))
            {
                resposta_obj.Item = new nfsetipos.ConsultarNfseFaixaRespostaListaNfse();

                nfse_pelotas.ConsultarNfseFaixaRespostaListaNfse listaNfse = (nfse_pelotas.ConsultarNfseFaixaRespostaListaNfse)orig.Item;

                ((nfsetipos.ConsultarNfseFaixaRespostaListaNfse)resposta_obj.Item).CompNfse = ConverteListaCompNfse(listaNfse.CompNfse);
            }
            return resposta_obj;
        }

        /// <summary>
        /// The Id is copied from the caller and is the attribute the cancellation signature refers
        /// to. The code is copied too, and its Specified flag is forced on so it is always sent.
        /// </summary>
        public nfse_pelotas.CancelarNfseEnvio ConverteCancelarNfseEnvio(nfsetipos.BeltaroCancelarNfseEnvio orig)
        {
            nfse_pelotas.CancelarNfseEnvio enviar = new nfse_pelotas.CancelarNfseEnvio();

            enviar.Pedido = new nfse_pelotas.tcPedidoCancelamento();

            enviar.Pedido.InfPedidoCancelamento = new nfse_pelotas.tcInfPedidoCancelamento();
            enviar.Pedido.InfPedidoCancelamento.Id = orig.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.Id;

            enviar.Pedido.InfPedidoCancelamento.IdentificacaoNfse = new nfse_pelotas.tcIdentificacaoNfse();
            enviar.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj = new nfse_pelotas.tcCpfCnpj();
            enviar.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.ItemElementName = orig.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.ItemElementName == 0 ? nfse_pelotas.ItemChoiceType.Cpf : nfse_pelotas.ItemChoiceType.Cnpj;
            enviar.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.Item = orig.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.Item;

            enviar.Pedido.InfPedidoCancelamento.IdentificacaoNfse.InscricaoMunicipal = orig.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.InscricaoMunicipal;
            enviar.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero = orig.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero;
            enviar.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CodigoMunicipio = orig.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CodigoMunicipio;

            enviar.Pedido.InfPedidoCancelamento.CodigoCancelamento = orig.CancelarNfseEnvio.Pedido.InfPedidoCancelamento.CodigoCancelamento;
            enviar.Pedido.InfPedidoCancelamento.CodigoCancelamentoSpecified = true;

            return enviar;
        }

        /// <summary>
        /// Converts either messages, or a cancellation confirmation wrapped in RetCancelamento
        /// holding exactly one NfseCancelamento of versao "2.00". A null Item throws on GetType.
        /// </summary>
        public nfsetipos.CancelarNfseResposta ConverteCancelarNfseResposta(nfse_pelotas.CancelarNfseResposta orig)
        {
            nfsetipos.CancelarNfseResposta resposta_obj = new nfsetipos.CancelarNfseResposta();

            if (orig.Item.GetType() == typeof(nfse_pelotas.ListaMensagemRetorno))
            {
                resposta_obj.Item = new nfsetipos.ListaMensagemRetorno();

                ConverteListaMensagemRetorno((nfse_pelotas.ListaMensagemRetorno)orig.Item, (nfsetipos.ListaMensagemRetorno)resposta_obj.Item);
            }

            if (orig.Item.GetType() == typeof(nfse_pelotas.tcCancelamentoNfse))
            {
                nfsetipos.RetCancelamento cs = new nfsetipos.RetCancelamento();

                cs.NfseCancelamento = new nfsetipos.tcCancelamentoNfse[1];

                cs.NfseCancelamento[0] = new nfsetipos.tcCancelamentoNfse();
                cs.NfseCancelamento[0].versao = "2.00";
                nfsetipos.tcConfirmacaoCancelamento confCanc = new nfsetipos.tcConfirmacaoCancelamento();

                nfse_pelotas.tcConfirmacaoCancelamento confCancOrig = ((nfse_pelotas.tcCancelamentoNfse)orig.Item).Confirmacao;

                confCanc.Pedido = new nfsetipos.tcPedidoCancelamento();
                confCanc.Pedido.InfPedidoCancelamento = new nfsetipos.tcInfPedidoCancelamento();

                confCanc.Pedido.InfPedidoCancelamento.Id = confCancOrig.Pedido.InfPedidoCancelamento.Id;
                confCanc.Pedido.InfPedidoCancelamento.CodigoCancelamento = confCancOrig.Pedido.InfPedidoCancelamento.CodigoCancelamento;
                confCanc.Pedido.InfPedidoCancelamento.CodigoCancelamentoSpecified = true;

                confCanc.Pedido.InfPedidoCancelamento.IdentificacaoNfse = new nfsetipos.tcIdentificacaoNfse();
                confCanc.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj = new nfsetipos.tcCpfCnpj();
                // Cpf maps to Cpf, and every other value becomes Cnpj.
                confCanc.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.ItemElementName = confCancOrig.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.ItemElementName == nfse_pelotas.ItemChoiceType.Cpf ? nfsetipos.ItemChoiceType.Cpf : nfsetipos.ItemChoiceType.Cnpj;
                confCanc.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.Item = confCancOrig.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CpfCnpj.Item;
                confCanc.Pedido.InfPedidoCancelamento.IdentificacaoNfse.InscricaoMunicipal = confCancOrig.Pedido.InfPedidoCancelamento.IdentificacaoNfse.InscricaoMunicipal;
                confCanc.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CodigoMunicipio = confCancOrig.Pedido.InfPedidoCancelamento.IdentificacaoNfse.CodigoMunicipio;
                confCanc.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero = confCancOrig.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero;
                // The cancelled number stays in gsNumeroNota on this instance until the next
                // successful cancellation conversion.
                gsNumeroNota = confCanc.Pedido.InfPedidoCancelamento.IdentificacaoNfse.Numero;

                confCanc.DataHora = confCancOrig.DataHora;

                cs.NfseCancelamento[0].Confirmacao = confCanc;
                resposta_obj.Item = cs;
            }
            return resposta_obj;
        }

        //Métodos auxiliares para convercoes

        private void ConverteListaMensagemRetorno(nfse_pelotas.ListaMensagemRetorno orig, nfsetipos.ListaMensagemRetorno dest)
        {
            // A null or empty list leaves dest.MensagemRetorno null, so the shared answer carries
            // a ListaMensagemRetorno with no messages.
            if (orig.MensagemRetorno != null && orig.MensagemRetorno.Length > 0)
            {
                dest.MensagemRetorno = new nfsetipos.tcMensagemRetorno[orig.MensagemRetorno.Length];

                for (int j = 0; j < orig.MensagemRetorno.Length; j++)
                {
                    dest.MensagemRetorno[j] = new nfsetipos.tcMensagemRetorno();
                    dest.MensagemRetorno[j].Codigo = orig.MensagemRetorno[j].Codigo;
                    dest.MensagemRetorno[j].Mensagem = orig.MensagemRetorno[j].Mensagem;
                    dest.MensagemRetorno[j].Correcao = orig.MensagemRetorno[j].Correcao;
                }
            }
        }

        /// <summary>
        /// Lot messages also carry the RPS identification, copied field by field. A message without
        /// IdentificacaoRps throws NullReferenceException.
        /// </summary>
        private void ConverteListaMensagemRetornoLote(nfse_pelotas.ListaMensagemRetornoLote orig, nfsetipos.ListaMensagemRetornoLote dest)
        {
            if (orig.MensagemRetorno != null && orig.MensagemRetorno.Length > 0)
            {
                dest.MensagemRetorno = new nfsetipos.tcMensagemRetornoLote[orig.MensagemRetorno.Length];

                for (int j = 0; j < orig.MensagemRetorno.Length; j++)
                {
                    dest.MensagemRetorno[j] = new nfsetipos.tcMensagemRetornoLote();
                    dest.MensagemRetorno[j].IdentificacaoRps = new nfsetipos.tcIdentificacaoRps();
                    dest.MensagemRetorno[j].IdentificacaoRps.Numero = orig.MensagemRetorno[j].IdentificacaoRps.Numero;
                    dest.MensagemRetorno[j].IdentificacaoRps.Serie = orig.MensagemRetorno[j].IdentificacaoRps.Serie;
                    dest.MensagemRetorno[j].IdentificacaoRps.Tipo = orig.MensagemRetorno[j].IdentificacaoRps.Tipo;
                    dest.MensagemRetorno[j].Codigo = orig.MensagemRetorno[j].Codigo;
                    dest.MensagemRetorno[j].Mensagem = orig.MensagemRetorno[j].Mensagem;
                }
            }
        }

        /// <summary>
        /// Shared by the lot and range lookups; a null array throws at Length.
        /// </summary>
        private nfsetipos.tcCompNfse[] ConverteListaCompNfse(nfse_pelotas.tcCompNfse[] orig)
        {
            // Every CompNfse of the list is converted. The version is fixed at 2.00.
            nfsetipos.tcCompNfse[] CompNfse1 = new nfsetipos.tcCompNfse[orig.Length];

            for (int i = 0; i < CompNfse1.Length; i++)
            {
                CompNfse1[i] = new nfsetipos.tcCompNfse();

                CompNfse1[i].Nfse = new nfsetipos.tcNfse();
                CompNfse1[i].Nfse.versao = "2.00";
                CompNfse1[i].Nfse.InfNfse = new nfsetipos.tcInfNfse();

                nfse_pelotas.tcInfNfse nfseOrig = orig[i].Nfse.InfNfse;
                nfsetipos.tcInfNfse nfseDest = CompNfse1[i].Nfse.InfNfse;

                ConverteNfse(nfseOrig, nfseDest);
            }

            return CompNfse1;
        }

        /// <summary>
        /// Fills an existing nfsetipos.tcInfNfse from the service's tcInfNfse. Header fields are
        /// copied and OutrasInformacoes is cleared. When the answer has no
        /// DeclaracaoPrestacaoServico, the method returns after ValoresNfse, ValorCredito and
        /// OrgaoGerador. Otherwise the RPS, service, provider and taker are copied, Status is set
        /// to 1 and RpsSubstituido to null whatever the answer held, and CodigoCnae is cut to seven
        /// digits.
        /// </summary>
        private void ConverteNfse(nfse_pelotas.tcInfNfse nfseOrig, nfsetipos.tcInfNfse nfseDest)
        {
            nfseDest.Id = nfseOrig.Id;
            nfseDest.Numero = nfseOrig.Numero;
            nfseDest.CodigoVerificacao = nfseOrig.CodigoVerificacao;
            nfseDest.DataEmissao = nfseOrig.DataEmissao;

            if (nfseOrig.NfseSubstituida != null)
            {
                nfseDest.NfseSubstituida = nfseOrig.NfseSubstituida;
            }
            nfseDest.OutrasInformacoes = null; //não pode ter valor

            if (nfseOrig.ValoresNfse != null)
            {
                nfseDest.ValoresNfse = new nfsetipos.tcValoresNfse();
                nfseDest.ValoresNfse.BaseCalculo = nfseOrig.ValoresNfse.BaseCalculo;
                nfseDest.ValoresNfse.BaseCalculoSpecified = nfseOrig.ValoresNfse.BaseCalculoSpecified;
                nfseDest.ValoresNfse.Aliquota = nfseOrig.ValoresNfse.Aliquota;
                nfseDest.ValoresNfse.AliquotaSpecified = nfseOrig.ValoresNfse.AliquotaSpecified;
                nfseDest.ValoresNfse.ValorIss = nfseOrig.ValoresNfse.ValorIss;
                nfseDest.ValoresNfse.ValorIssSpecified = nfseOrig.ValoresNfse.ValorIssSpecified;
                nfseDest.ValoresNfse.ValorLiquidoNfse = nfseOrig.ValoresNfse.ValorLiquidoNfse;
            }

            nfseDest.ValorCredito = nfseOrig.ValorCredito;
            nfseDest.ValorCreditoSpecified = nfseOrig.ValorCreditoSpecified;

            if (nfseOrig.OrgaoGerador != null)
            {
                nfseDest.OrgaoGerador = new nfsetipos.tcIdentificacaoOrgaoGerador();
                nfseDest.OrgaoGerador.CodigoMunicipio = nfseOrig.OrgaoGerador.CodigoMunicipio;
                nfseDest.OrgaoGerador.Uf = nfseOrig.OrgaoGerador.Uf;
            }

            if (nfseOrig.DeclaracaoPrestacaoServico == null) return;

            nfseDest.DeclaracaoPrestacaoServico = new nfsetipos.tcDeclaracaoPrestacaoServico();
            nfseDest.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico = new nfsetipos.tcInfDeclaracaoPrestacaoServico();

            nfsetipos.tcInfDeclaracaoPrestacaoServico infDest = nfseDest.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico;
            nfse_pelotas.tcInfDeclaracaoPrestacaoServico infOrigem = nfseOrig.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico;

            //Rps
            infDest.Rps = new nfsetipos.tcInfRps();

            infDest.Rps.IdentificacaoRps = new nfsetipos.tcIdentificacaoRps();
            // infOrigem.Rps must be present; a declaration without Rps throws
            // NullReferenceException here.
            infDest.Rps.IdentificacaoRps.Numero = infOrigem.Rps.IdentificacaoRps.Numero;
            infDest.Rps.IdentificacaoRps.Serie = infOrigem.Rps.IdentificacaoRps.Serie;
            infDest.Rps.IdentificacaoRps.Tipo = infOrigem.Rps.IdentificacaoRps.Tipo;

            infDest.Rps.DataEmissao = infOrigem.Rps.DataEmissao;

            // Written as 1 regardless of the status in the answer.
            infDest.Rps.Status = 1;

            infDest.Rps.RpsSubstituido = null;

            infDest.Competencia = infOrigem.Competencia;

            //Servico
            if (infOrigem.Servico != null)
            {

                infDest.Servico = new nfsetipos.tcDadosServico();

                nfse_pelotas.tcDadosServico servOrigem = infOrigem.Servico;
                nfsetipos.tcDadosServico servDest = infDest.Servico;

                if (servOrigem.Valores != null)
                {
                    infDest.Servico.Valores = new nfsetipos.tcValoresDeclaracaoServico();

                    nfse_pelotas.tcValoresDeclaracaoServico valOrigem = servOrigem.Valores;
                    nfsetipos.tcValoresDeclaracaoServico valDest = servDest.Valores;

                    valDest.ValorServicos = valOrigem.ValorServicos;

                    valDest.ValorDeducoesSpecified = valOrigem.ValorDeducoesSpecified;
                    valDest.ValorDeducoes = valOrigem.ValorDeducoes;

                    valDest.ValorPisSpecified = valOrigem.ValorPisSpecified;
                    valDest.ValorPis = valOrigem.ValorPis;

                    valDest.ValorCofinsSpecified = valOrigem.ValorCofinsSpecified;
                    valDest.ValorCofins = valOrigem.ValorCofins;

                    valDest.ValorInssSpecified = valOrigem.ValorInssSpecified;
                    valDest.ValorInss = valOrigem.ValorInss;

                    valDest.ValorIrSpecified = valOrigem.ValorIrSpecified;
                    valDest.ValorIr = valOrigem.ValorIr;

                    valDest.ValorCsllSpecified = valOrigem.ValorCsllSpecified;
                    valDest.ValorCsll = valOrigem.ValorCsll;

                    valDest.OutrasRetencoesSpecified = valOrigem.OutrasRetencoesSpecified;
                    valDest.OutrasRetencoes = valOrigem.OutrasRetencoes;

                    valDest.ValorIssSpecified = valOrigem.ValorIssSpecified;
                    valDest.ValorIss = valOrigem.ValorIss;

                    valDest.AliquotaSpecified = valOrigem.AliquotaSpecified;
                    valDest.Aliquota = valOrigem.Aliquota;

                    valDest.DescontoIncondicionadoSpecified = valOrigem.DescontoIncondicionadoSpecified;
                    valDest.DescontoIncondicionado = valOrigem.DescontoIncondicionado;

                    valDest.DescontoCondicionadoSpecified = valOrigem.DescontoCondicionadoSpecified;
                    valDest.DescontoCondicionado = valOrigem.DescontoCondicionado;
                }

                servDest.IssRetido = servOrigem.IssRetido;

                servDest.ResponsavelRetencaoSpecified = servOrigem.ResponsavelRetencaoSpecified;
                servDest.ResponsavelRetencao = servOrigem.ResponsavelRetencao;

                servDest.ItemListaServico = servOrigem.ItemListaServico;

                servDest.CodigoCnaeSpecified = servOrigem.CodigoCnaeSpecified;
                servDest.CodigoCnae = servOrigem.CodigoCnae;

                // Keeps the leftmost seven characters: 123456789 becomes 1234567, while 1234567
                // and shorter codes are left unchanged.
                if (servDest.CodigoCnae.ToString().Length > 7)
                {
                    servDest.CodigoCnae = Int32.Parse(servDest.CodigoCnae.ToString().Remove(7));
                }

                servDest.CodigoTributacaoMunicipio = servOrigem.CodigoTributacaoMunicipio;
                servDest.Discriminacao = servOrigem.Discriminacao;

                servDest.CodigoMunicipio = servOrigem.CodigoMunicipio;
                servDest.CodigoPais = servOrigem.CodigoPais;
                servDest.ExigibilidadeISS = servOrigem.ExigibilidadeISS;

                servDest.MunicipioIncidenciaSpecified = servOrigem.MunicipioIncidenciaSpecified;
                servDest.MunicipioIncidencia = servOrigem.MunicipioIncidencia;

                servDest.NumeroProcesso = servOrigem.NumeroProcesso;

            }

            //Prestador

            if (infOrigem.Prestador != null)
            {
                infDest.Prestador = new nfsetipos.tcIdentificacaoPrestador();

                infDest.Prestador.CpfCnpj = new nfsetipos.tcCpfCnpj();
                // Cpf maps to Cpf, and every other value becomes Cnpj.
                infDest.Prestador.CpfCnpj.ItemElementName = infOrigem.Prestador.CpfCnpj.ItemElementName == nfse_pelotas.ItemChoiceType.Cpf ? nfsetipos.ItemChoiceType.Cpf : nfsetipos.ItemChoiceType.Cnpj;
                infDest.Prestador.CpfCnpj.Item = infOrigem.Prestador.CpfCnpj.Item;

                infDest.Prestador.InscricaoMunicipal = infOrigem.Prestador.InscricaoMunicipal;
            }

            if (infOrigem.Tomador != null)
            {
                infDest.Tomador = new nfsetipos.tcDadosTomador();

                // The taker identification and its CpfCnpj are carried only when the answer has
                // them: a taker may have only a name, or be foreign.
                if (infOrigem.Tomador.IdentificacaoTomador != null)
                {
                    infDest.Tomador.IdentificacaoTomador = new nfsetipos.tcIdentificacaoTomador();

                    if (infOrigem.Tomador.IdentificacaoTomador.CpfCnpj != null)
                    {
                        infDest.Tomador.IdentificacaoTomador.CpfCnpj = new nfsetipos.tcCpfCnpj();
                        infDest.Tomador.IdentificacaoTomador.CpfCnpj.ItemElementName = infOrigem.Tomador.IdentificacaoTomador.CpfCnpj.ItemElementName == nfse_pelotas.ItemChoiceType.Cpf ? nfsetipos.ItemChoiceType.Cpf : nfsetipos.ItemChoiceType.Cnpj;
                        infDest.Tomador.IdentificacaoTomador.CpfCnpj.Item = infOrigem.Tomador.IdentificacaoTomador.CpfCnpj.Item;
                    }

                    infDest.Tomador.IdentificacaoTomador.InscricaoMunicipal = infOrigem.Tomador.IdentificacaoTomador.InscricaoMunicipal;
                }

                infDest.Tomador.RazaoSocial = infOrigem.Tomador.RazaoSocial;

                //Endereco
                if (infOrigem.Tomador.Endereco != null)
                {

                    infDest.Tomador.Endereco = new nfsetipos.tcEndereco();

                    infDest.Tomador.Endereco.Endereco = infOrigem.Tomador.Endereco.Endereco;
                    infDest.Tomador.Endereco.Numero = infOrigem.Tomador.Endereco.Numero;
                    infDest.Tomador.Endereco.Complemento = infOrigem.Tomador.Endereco.Complemento;
                    infDest.Tomador.Endereco.Bairro = infOrigem.Tomador.Endereco.Bairro;

                    infDest.Tomador.Endereco.CodigoMunicipioSpecified = infOrigem.Tomador.Endereco.CodigoMunicipioSpecified;
                    infDest.Tomador.Endereco.CodigoMunicipio = infOrigem.Tomador.Endereco.CodigoMunicipio;
                    infDest.Tomador.Endereco.Uf = infOrigem.Tomador.Endereco.Uf;
                    // CodigoPais arrives as text and is carried only when the answer has one.
                    if (!String.IsNullOrEmpty(infOrigem.Tomador.Endereco.CodigoPais))
                    {
                        infDest.Tomador.Endereco.CodigoPaisSpecified = true;
                        // Int32.Parse throws FormatException on non-numeric text such as "BR", and
                        // that exception leaves the conversion.
                        infDest.Tomador.Endereco.CodigoPais = Int32.Parse(infOrigem.Tomador.Endereco.CodigoPais);
                    }
                    infDest.Tomador.Endereco.Cep = infOrigem.Tomador.Endereco.Cep;
                }

                if (infOrigem.Tomador.Contato != null)
                {
                    infDest.Tomador.Contato = new nfsetipos.tcContato();

                    infDest.Tomador.Contato.Email = infOrigem.Tomador.Contato.Email;
                    infDest.Tomador.Contato.Telefone = infOrigem.Tomador.Contato.Telefone;
                }

            }

            // Always cleared, so the shared answer never carries Intermediario or ConstrucaoCivil.
            infDest.Intermediario = null;
            infDest.ConstrucaoCivil = null;

            // RegimeEspecialTributacao keeps its Specified flag; the other two are plain values
            // copied as they are.
            infDest.RegimeEspecialTributacaoSpecified = infOrigem.RegimeEspecialTributacaoSpecified;
            infDest.RegimeEspecialTributacao = infOrigem.RegimeEspecialTributacao;
            infDest.OptanteSimplesNacional = infOrigem.OptanteSimplesNacional;
            infDest.IncentivoFiscal = infOrigem.IncentivoFiscal;
        }

        /// <summary>
        /// Turns the raw synchronous-send answer into shared EnviarLoteRpsResposta text, by
        /// priority. A CodigoErro anywhere yields one message from the first CodigoErro and
        /// MensagemErro. Otherwise, any MensagemRetorno yields all messages. Otherwise the answer
        /// counts as a success, and the first DataEmissao and Protocolo are used. Any exception in
        /// these steps is caught and replaced by a single E99 message.
        /// </summary>
        private string converteEnviarLoteRpsRespostaOrig(string respPref, nfsetipos.BeltaroEnviarLoteRpsEnvio envio)
        {
            string EnviarLoteRpsResposta = "";

            XmlDocument doc = new System.Xml.XmlDocument();

            XmlNodeList nodelist = null;
            XmlNodeList nodelist2 = null;
            XmlNodeList nodelist3 = null;
            XmlNodeList nodelist4 = null;

            try
            {
                doc.LoadXml(respPref);

                nodelist = doc.GetElementsByTagName("DataEmissao", "*");

                nodelist2 = doc.GetElementsByTagName("MensagemRetorno", "*");

                nodelist3 = doc.GetElementsByTagName("CodigoErro", "*");

                nodelist4 = doc.GetElementsByTagName("MensagemErro", "*");

                // Pairing is by position: only the first CodigoErro and the first MensagemErro are
                // used. A missing MensagemErro throws NullReferenceException, which the catch
                // turns into the E99 answer.
                if (nodelist3 != null && nodelist3.Count > 0)
                {
                    EnviarLoteRpsResposta = "<EnviarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno><MensagemRetorno><Codigo>" + nodelist3[0].InnerText + "</Codigo><Mensagem>" + nodelist4[0].InnerText + "</Mensagem><Correcao></Correcao></MensagemRetorno></ListaMensagemRetorno></EnviarLoteRpsResposta>";
                }
                else
                {
                    if (nodelist2 != null && nodelist2.Count > 0)
                    {
                        nodelist2 = doc.GetElementsByTagName("MensagemRetorno", "*");

                        // Codigo and Mensagem are read from child positions 0 and 1, as in
                        // BeltaroEnviarLoteRps, whatever the child names are.
                        string mensagem_retorno = "";

                        foreach (XmlNode compmsg in nodelist2)
                        {
                            // A message without a third child gets an empty Correcao.
                            mensagem_retorno += "<MensagemRetorno><Codigo>" + compmsg.ChildNodes.Item(0).InnerText + "</Codigo><Mensagem>" + compmsg.ChildNodes.Item(1).InnerText + "</Mensagem><Correcao>" + (compmsg.ChildNodes.Count > 2 ? compmsg.ChildNodes.Item(2).InnerText : "") + "</Correcao></MensagemRetorno>";
                        }

                        EnviarLoteRpsResposta = "<EnviarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno>" + mensagem_retorno + "</ListaMensagemRetorno></EnviarLoteRpsResposta>";
                    }
                    else
                    {
                        // Each of these lookups dereferences element [0]. A success answer that
                        // lacks Numero, an Rps with nested children, Serie, CodigoVerificacao or
                        // Protocolo throws, and the catch turns that into the E99 answer.
                        String numerolote = doc.GetElementsByTagName("Numero", "*")[0].InnerText;

                        String rpsenvio = doc.GetElementsByTagName("Rps", "*")[0].ChildNodes[0].ChildNodes[0].InnerText;

                        String rpsserie = doc.GetElementsByTagName("Serie", "*")[0].InnerText;

                        String verifica = doc.GetElementsByTagName("CodigoVerificacao", "*")[0].InnerText;

                        String dt = System.DateTime.Now.ToString();

                        // The substrings assume the current culture renders the date as
                        // day/month/year with a four-digit year, followed by a space and the time.
                        // A shorter text throws ArgumentOutOfRangeException and also ends in the
                        // E99 answer.
                        String dataemissao2 = dt.Substring(6, 4) + "-" + dt.Substring(3, 2) + "-" + dt.Substring(0, 2) + "T" + dt.Substring(11);

                        // This local hides the protocolo field, so the protocol read here is not
                        // stored on the instance.
                        String protocolo = doc.GetElementsByTagName("Protocolo", "*")[0].InnerText;

                        // DataRecebimento is the first DataEmissao of the answer, and NumeroLote
                        // is echoed from the request. BeltaroConsultarLoteRps later sends this
                        // protocol to ConsultarLoteRps unless it contains a dot and no dash.
                        EnviarLoteRpsResposta = "<EnviarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><NumeroLote>" + envio.EnviarLoteRpsEnvio.LoteRps.NumeroLote + "</NumeroLote><DataRecebimento>" + nodelist[0].InnerText + "</DataRecebimento><Protocolo>" + protocolo + "</Protocolo></EnviarLoteRpsResposta>";
                    }
                }

            }
            catch (Exception ex)
            {
                Log.WriteLine("ERRO converteEnviarLoteRpsRespostaOrig(): " + ex.ToString());
                // Returned whatever the failure was; the exception text appears only in the log
                // line just before.
                EnviarLoteRpsResposta = "<EnviarLoteRpsResposta xmlns=\"http://www.abrasf.org.br/nfse.xsd\"><ListaMensagemRetorno><MensagemRetorno><Codigo>E99</Codigo><Mensagem>Erro de exceção no plugin_embras</Mensagem><Correcao>Verficiar Log do integrador para identificar erro.</Correcao></MensagemRetorno></ListaMensagemRetorno></EnviarLoteRpsResposta>";
            }

            return EnviarLoteRpsResposta;
        }

        #endregion

        /// <summary>
        /// Returns the first line of the file named from CpfCnpj, RPS number and serie, or "" when
        /// the file is missing. An empty file makes ReadLine return null, which is returned as it
        /// is and skips the blank-number log, so callers can get null, "" or a number.
        /// </summary>
        string BuscaNFporRPS(string cnpj, string numRps, string serRps)
        {
            // The path is relative to the current working directory and matches the files written
            // by BeltaroConsultarLoteRps. The first line is the invoice number.
            string ptf = "lotes\\" + cnpj + "." + numRps + "." + serRps;
            string numnf = "";

            if (File.Exists(ptf))
            {
                // The reader is closed explicitly right after the single ReadLine, which releases
                // the file.
                StreamReader ptr = new StreamReader(ptf);
                numnf = ptr.ReadLine();
                ptr.Close();

                if (numnf == "")
                {
                    Log.WriteLine("ERRO: Numero da nota em branco no arquivo " + ptf + "!");
                }
            }
            else
            {
                Log.WriteLine("ERRO: arquivo " + ptf + " não encontrado!");
            }

            return numnf;
        }

        /// <summary>
        /// Written only by ConverteCancelarNfseResposta. It holds the last cancelled invoice number
        /// for this instance and starts empty.
        /// </summary>
        private String gsNumeroNota = "";



    }
}
