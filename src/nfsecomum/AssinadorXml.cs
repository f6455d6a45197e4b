using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using System.Xml;

namespace nfsecomum
{
    /// <summary>
    /// Enveloped XML-DSig signature as ABRASF services take it: C14N, RSA-SHA1, SHA1 digest and the
    /// certificate in KeyInfo.
    /// </summary>
    public static class AssinadorXml
    {
        /// <summary>
        /// Signs every element named tag that carries the attribute atributoId, referencing "#" + its
        /// value. The Signature goes right after the signed element or, when tagPai is given, right
        /// after the nearest enclosing element of that name.
        /// </summary>
        public static void AssinaXML(X509Certificate2 certificado, string tag, string atributoId, string tagPai, ref XmlDocument doc)
        {
            List<XmlElement> elementos = new List<XmlElement>();
            foreach (XmlNode no in doc.GetElementsByTagName(tag, "*"))
            {
                if (((XmlElement)no).HasAttribute(atributoId))
                    elementos.Add((XmlElement)no);
            }

            foreach (XmlElement elemento in elementos)
            {
                SignedXml signedXml = new SignedXml(doc);
                signedXml.SigningKey = certificado.PrivateKey;
                signedXml.SignedInfo.CanonicalizationMethod = SignedXml.XmlDsigC14NTransformUrl;
                signedXml.SignedInfo.SignatureMethod = SignedXml.XmlDsigRSASHA1Url;

                Reference referencia = new Reference("#" + elemento.GetAttribute(atributoId));
                referencia.DigestMethod = SignedXml.XmlDsigSHA1Url;
                referencia.AddTransform(new XmlDsigEnvelopedSignatureTransform());
                referencia.AddTransform(new XmlDsigC14NTransform());
                signedXml.AddReference(referencia);

                KeyInfo keyInfo = new KeyInfo();
                keyInfo.AddClause(new KeyInfoX509Data(certificado));
                signedXml.KeyInfo = keyInfo;

                signedXml.ComputeSignature();
                XmlNode assinatura = doc.ImportNode(signedXml.GetXml(), true);

                XmlNode anterior = elemento;
                if (tagPai != null)
                {
                    do anterior = anterior.ParentNode; while (anterior.LocalName != tagPai);
                }
                anterior.ParentNode.InsertAfter(assinatura, anterior);
            }
        }
    }
}
