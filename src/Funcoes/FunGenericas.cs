using System;
using System.IO;
using System.Xml;

namespace Funcoes
{
    public static class FunGenericas
    {
        /// <summary>
        /// The provider's complementary setting nome from integrador_nfse.xml in the working
        /// directory; "" when the file, the provider or the setting is absent.
        /// </summary>
        public static string BuscaComplementosConfigurador(string cnpj, string nome)
        {
            if (!File.Exists("integrador_nfse.xml"))
                return "";

            return plugins.plugin_pelotas.CarregaTagIntegrador_nfse(cnpj, nome);
        }

        /// <summary>
        /// The CompNfse of the provider cnpj in a shared-format ConsultarNfseRpsResposta, as XML text
        /// for a ListaNfse; compNFSe receives the same text. Both are "" when there is none.
        /// </summary>
        public static string MontaCompNfse(string resposta, string cnpj, ref string compNFSe)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(resposta);

            compNFSe = "";
            foreach (XmlElement comp in doc.GetElementsByTagName("CompNfse", "*"))
            {
                XmlNodeList prestador = comp.GetElementsByTagName("Prestador", "*");
                if (prestador.Count > 0 && prestador[0].FirstChild.InnerText == cnpj)
                    compNFSe += comp.OuterXml;
            }

            return compNFSe;
        }
    }
}
