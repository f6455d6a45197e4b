// The start: a short host program that does the integrator's part for plugin_pelotas. It creates
// the plug-in, uses it through nfsecomum.IPluginSolucao and prints the answer.
//   mono exemplo.exe Versao | RetornaURLs
//   mono exemplo.exe <job> <request.xml> <url> [certificate.pfx [password]]
// job: EnviarLoteRps, EnviarLoteRpsSincrono, ConsultarLoteRps, ConsultarNfseRps, ConsultarNfse, CancelarNfse
// Run it with the working directory holding integrador_nfse.xml (the build's output does).
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Xml.Serialization;
using nfsecomum;
using nfsetipos;

namespace exemplo
{
    public static class Program
    {
        /// <summary>
        /// Returns 0 and prints resposta on stdout when the plug-in call returns. Returns 1 and
        /// prints the exception on stderr when anything throws, including a missing argument.
        /// </summary>
        public static int Main(string[] args)
        {
            // Built directly and then used only through the interface, the same calls an
            // integrator makes.
            IPluginSolucao plugin = new plugins.plugin_pelotas();
            string resposta = "";
            try
            {
                if (args[0] == "Versao")
                {
                    plugin.Versao(ref resposta);
                }
                else if (args[0] == "RetornaURLs")
                {
                    string homologacao = "";
                    plugin.RetornaURLs(ref resposta, ref homologacao);
                    // Both URLs are folded into resposta so the single print at the end shows them
                    // on two lines.
                    resposta = "producao: " + resposta + Environment.NewLine + "homologacao: " + homologacao;
                }
                else
                {
                    string url = args[2];
                    // With three arguments the certificate is null. With four, the .pfx is opened
                    // with an empty password. A fifth argument supplies the password.
                    X509Certificate2 certificado = args.Length > 3 ? new X509Certificate2(args[3], args.Length > 4 ? args[4] : "") : null;
                    switch (args[0])
                    {
                        case "EnviarLoteRps": plugin.BeltaroEnviarLoteRps(Le<BeltaroEnviarLoteRpsEnvio>(args[1]), url, certificado, ref resposta); break;
                        // The synchronous send takes two extra integers; this host passes 1 for
                        // tentativas and 0 for intervalo.
                        case "EnviarLoteRpsSincrono": plugin.BeltaroEnviarLoteRpsSincrono(Le<BeltaroEnviarLoteRpsEnvio>(args[1]), url, certificado, 1, 0, ref resposta); break;
                        case "ConsultarLoteRps": plugin.BeltaroConsultarLoteRps(Le<BeltaroConsultarLoteRpsEnvio>(args[1]), url, certificado, ref resposta); break;
                        case "ConsultarNfseRps": plugin.BeltaroConsultarNfseRps(Le<BeltaroConsultarNfseRpsEnvio>(args[1]), url, certificado, ref resposta); break;
                        case "ConsultarNfse": plugin.BeltaroConsultarNfse(Le<BeltaroConsultarNfseEnvio>(args[1]), url, certificado, ref resposta); break;
                        case "CancelarNfse": plugin.BeltaroCancelarNfse(Le<BeltaroCancelarNfseEnvio>(args[1]), url, certificado, ref resposta); break;
                        // Caught below like every other error, so an unknown job ends with exit
                        // code 1.
                        default: throw new ArgumentException("unknown job: " + args[0]);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                return 1;
            }

            Console.WriteLine(resposta);
            return 0;
        }

        /// <summary>
        /// Reads the request file with XmlSerializer. Its root element and namespace must match the
        /// XmlRoot of T, or Deserialize throws and Main returns 1.
        /// </summary>
        public static T Le<T>(string arquivo)
        {
            using (FileStream f = File.OpenRead(arquivo))
                return (T)new XmlSerializer(typeof(T)).Deserialize(f);
        }
    }
}
