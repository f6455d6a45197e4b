/*
 * Checks an XmlDocument against an XSD found in the assembly's directory. Every validation error
 * is logged and collected before one exception reports them all.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;

namespace nfsecomum
{
    /// <summary>
    /// Validates a message against a schema file that lies beside the plug-in's assembly.
    /// </summary>
    public static class ValidadorXml
    {
        public static void ValidaXML(string ns, string arquivoXsd, XmlDocument doc)
        {
            string caminho = Path.Combine(Path.GetDirectoryName(typeof(ValidadorXml).Assembly.Location), arquivoXsd);
            string erros = "";

            // Assigning a new set replaces any schemas already attached to doc, so only arquivoXsd
            // applies.
            doc.Schemas = new XmlSchemaSet();
            doc.Schemas.Add(ns, caminho);
            doc.Validate((sender, e) =>
            {
                Log.WriteLine("ERRO de validação (" + arquivoXsd + "): " + e.Message);
                erros += e.Message + Environment.NewLine;
            });

            // The throw waits until Validate has walked the whole document, so the message lists
            // every error at once.
            if (erros != "")
                throw new Exception("XML inválido segundo " + arquivoXsd + ":" + Environment.NewLine + erros);
        }
    }
}
