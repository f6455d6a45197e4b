/*
 * Checks the nfsecomum signer and schema validator on messages the plug-in converts from the
 * example requests. One test signs each RPS and then the lot, verifies every signature, and
 * changes one signed value. It then checks that only the signatures covering that value fail. The
 * other test validates a correct query and then breaks it one field at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography.Xml;
using System.Xml;
using nfsecomum;
using nfsetipos;
using Xunit;

namespace tests
{
    public class NfsecomumTests : ComServico
    {
        [Fact]
        public void LoteAssinadoComoOPluginAssinaConfereEFalhaAposAlteracao()
        {
            XmlDocument doc = Serializa(((plugins.plugin_pelotas)plugin).ConverteEnviarLoteRpsEnvio(Exemplo<BeltaroEnviarLoteRpsEnvio>("enviar_lote.xml")));
            AssinadorXml.AssinaXML(certificado, "Rps", "Id", "InfDeclaracaoPrestacaoServico", ref doc);
            AssinadorXml.AssinaXML(certificado, "LoteRps", "Id", null, ref doc);

            List<XmlElement> assinaturas = doc.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl).Cast<XmlElement>().ToList();
            // The example lot holds two RPS. Their signatures follow each
            // InfDeclaracaoPrestacaoServico, and the lot's signature follows LoteRps, in document
            // order.
            Assert.Equal(new[] { "InfDeclaracaoPrestacaoServico", "InfDeclaracaoPrestacaoServico", "LoteRps" }, assinaturas.Select(a => a.PreviousSibling.LocalName));
            Assert.All(assinaturas, a => Assert.True(Confere(doc, a)));

            doc.GetElementsByTagName("Serie", NS)[0].InnerText = "B"; // in the first RPS's signed Rps
            // The first RPS's signature fails, and so does the lot's, because the signed LoteRps
            // contains that Serie. The second RPS's signature still holds.
            Assert.Equal(new[] { false, true, false }, assinaturas.Select(a => Confere(doc, a)));
        }

        [Fact]
        public void ValidadorAceitaMensagemValidaENomeiaElementoFaltanteOuVazio()
        {
            XmlDocument doc = Serializa(((plugins.plugin_pelotas)plugin).ConverteConsultarNfseRpsEnvio(Exemplo<BeltaroConsultarNfseRpsEnvio>("consultar_nfse_rps.xml")));
            ValidadorXml.ValidaXML(NS, "nfse_pelotas.xsd", doc);

            XmlNode serie = doc.GetElementsByTagName("Serie", NS)[0];
            serie.InnerText = "";
            Assert.Contains("Serie", Assert.ThrowsAny<Exception>(() => ValidadorXml.ValidaXML(NS, "nfse_pelotas.xsd", doc)).Message);

            XmlNode tipo = doc.GetElementsByTagName("Tipo", NS)[0];
            tipo.ParentNode.RemoveChild(tipo);
            // The emptied Serie is still in place here, so the message must name Tipo even with
            // both faults present.
            Assert.Contains("Tipo", Assert.ThrowsAny<Exception>(() => ValidadorXml.ValidaXML(NS, "nfse_pelotas.xsd", doc)).Message);
        }

        static bool Confere(XmlDocument doc, XmlElement assinatura)
        {
            // CheckSignature with no argument uses the key carried in the signature's KeyInfo. So
            // this checks that the content is unchanged, not who signed it.
            SignedXml signedXml = new SignedXml(doc);
            signedXml.LoadXml(assinatura);
            return signedXml.CheckSignature();
        }
    }
}
