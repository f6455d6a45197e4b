// STAND-IN for the city of Pelotas' NFS-e web service (ABRASF 2.02, SOAP 1.1 RPC, INfse), which
// cannot be reached from here. It answers, on 127.0.0.1 and at any path, the six operations that
// plugin_pelotas calls, keeping its NFS-e in this process only: a restart starts empty.
// Start: mono stub_pelotas.exe <port>
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace stub_pelotas
{
    public class ServicoNfsePelotas
    {
        static readonly XNamespace ns = "http://www.abrasf.org.br/nfse.xsd";
        static readonly XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace tns = "http://nfse.abrasf.org.br/";
        static readonly XNamespace xsi = "http://www.w3.org/2001/XMLSchema-instance";
        const int CODIGO_PELOTAS = 4314407;
        const int POR_PAGINA = 50;

        class Nota
        {
            public string Cnpj, Rps, Substituida, CodigoVerificacao;
            public int Numero;
            public DateTime DataEmissao;
            public XElement Declaracao, Cancelamento;
        }

        class Lote
        {
            public string Cnpj;
            public List<Nota> Notas;
        }

        readonly HttpListener listener = new HttpListener();
        readonly XElement prestadores;
        readonly List<Nota> notas = new List<Nota>();
        readonly Dictionary<string, Lote> lotes = new Dictionary<string, Lote>();

        public ServicoNfsePelotas(int porta)
        {
            prestadores = XElement.Load(Path.Combine(Path.GetDirectoryName(typeof(ServicoNfsePelotas).Assembly.Location), "prestadores.xml"));
            listener.Prefixes.Add("http://127.0.0.1:" + porta + "/");
        }

        public static void Main(string[] args)
        {
            ServicoNfsePelotas servico = new ServicoNfsePelotas(int.Parse(args[0]));
            servico.Inicia();
            Console.WriteLine("Stand-in NFS-e Pelotas listening on http://127.0.0.1:" + args[0] + "/");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Inicia()
        {
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext ctx;
                    try { ctx = listener.GetContext(); }
                    catch (Exception) { return; }
                    Atende(ctx);
                }
            }) { IsBackground = true }.Start();
        }

        public void Para()
        {
            listener.Close();
        }

        void Atende(HttpListenerContext ctx)
        {
            XElement corpo;
            try
            {
                XDocument envelope = XDocument.Load(ctx.Request.InputStream);
                XElement chamada = envelope.Root.Element(soap + "Body").Elements().First(e => e.Name.LocalName != "input");
                string operacao = chamada.Name.LocalName;
                string dados = envelope.Descendants().First(e => e.Name.LocalName == "nfseDadosMsg").Value;
                corpo = new XElement(tns + (operacao + "Response"), new XAttribute(soap + "encodingStyle", "http://schemas.xmlsoap.org/soap/encoding/"),
                    new XElement("return", new XAttribute(xsi + "type", "tns:output"),
                        new XElement("outputXML", new XAttribute(xsi + "type", "xsd:string"), Processa(operacao, dados).ToString(SaveOptions.DisableFormatting))));
            }
            catch (Exception ex)
            {
                ctx.Response.StatusCode = 500;
                corpo = new XElement(soap + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", ex.Message));
            }

            XElement resposta = new XElement(soap + "Envelope",
                new XAttribute(XNamespace.Xmlns + "soap", soap), new XAttribute(XNamespace.Xmlns + "tns", tns),
                new XAttribute(XNamespace.Xmlns + "xsi", xsi), new XAttribute(XNamespace.Xmlns + "xsd", "http://www.w3.org/2001/XMLSchema"),
                new XElement(soap + "Body", corpo));
            byte[] bytes = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?>" + resposta.ToString(SaveOptions.DisableFormatting));
            ctx.Response.ContentType = "text/xml; charset=utf-8";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
            ctx.Response.Close();
        }

        XElement Processa(string operacao, string dados)
        {
            string raiz = new Dictionary<string, string> {
                { "RecepcionarLoteRpsSincrono", "EnviarLoteRpsSincronoResposta" }, { "ConsultarLoteRps", "ConsultarLoteRpsResposta" },
                { "ConsultarNfsePorRps", "ConsultarNfseRpsResposta" }, { "ConsultarNfsePorFaixa", "ConsultarNfseFaixaResposta" },
                { "CancelarNfse", "CancelarNfseResposta" }, { "SubstituirNfse", "SubstituirNfseResposta" } }[operacao];

            XmlDocument assinado = new XmlDocument { PreserveWhitespace = true };
            assinado.LoadXml(dados);
            foreach (XmlElement assinatura in assinado.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl))
            {
                SignedXml signedXml = new SignedXml(assinado);
                signedXml.LoadXml(assinatura);
                if (!signedXml.CheckSignature())
                    return Erro(raiz, "E160", "Assinatura digital inválida.", "Assine a mensagem com o certificado do prestador.");
            }

            XElement req = XElement.Parse(dados);
            string cnpj = req.Descendants(ns + "CpfCnpj").First().Value;
            if (Prestador(cnpj) == null)
                return Erro(raiz, "E45", "Prestador " + cnpj + " não cadastrado no município.", "Informe o CPF/CNPJ de um prestador cadastrado.");

            switch (operacao)
            {
                case "RecepcionarLoteRpsSincrono":
                    {
                        XElement lote = req.Element(ns + "LoteRps");
                        List<XElement> lista = lote.Element(ns + "ListaRps").Elements(ns + "Rps").ToList();
                        List<string> chaves = lista.Select(ChaveRps).ToList();
                        string repetido = chaves.FirstOrDefault(c => chaves.Count(x => x == c) > 1 || BuscaRps(cnpj, c) != null);
                        if (repetido != null)
                            return Erro(raiz, "E10", "RPS " + repetido + " já informado.", "Envie um RPS que ainda não foi convertido em NFS-e.");

                        string protocolo = DateTime.Now.ToString("yyyyMMddHHmmss") + (lotes.Count + 1).ToString("D6");
                        lotes[protocolo] = new Lote { Cnpj = cnpj, Notas = lista.Select(r => Emite(cnpj, r, null)).ToList() };
                        return new XElement(ns + raiz, lote.Element(ns + "NumeroLote"), new XElement(ns + "DataRecebimento", Data(DateTime.Now)),
                            new XElement(ns + "Protocolo", protocolo), new XElement(ns + "ListaNfse", lotes[protocolo].Notas.Select(CompNfse)));
                    }
                case "ConsultarLoteRps":
                    {
                        Lote lote;
                        if (!lotes.TryGetValue(req.Element(ns + "Protocolo").Value, out lote) || lote.Cnpj != cnpj)
                            return Erro(raiz, "E86", "Número do protocolo de recebimento do lote inexistente.", "Informe o protocolo devolvido no envio do lote.");
                        return new XElement(ns + raiz, new XElement(ns + "Situacao", 4), new XElement(ns + "ListaNfse", lote.Notas.Select(CompNfse)));
                    }
                case "ConsultarNfsePorRps":
                    {
                        Nota nota = BuscaRps(cnpj, ChaveRps(req));
                        if (nota == null)
                            return Erro(raiz, "E92", "RPS não convertido em NFS-e.", "Informe um RPS já enviado.");
                        return new XElement(ns + raiz, CompNfse(nota));
                    }
                case "ConsultarNfsePorFaixa":
                    {
                        XElement faixa = req.Element(ns + "Faixa");
                        int inicial = int.Parse(faixa.Element(ns + "NumeroNfseInicial").Value);
                        int final = faixa.Element(ns + "NumeroNfseFinal") == null ? int.MaxValue : int.Parse(faixa.Element(ns + "NumeroNfseFinal").Value);
                        int pagina = int.Parse(req.Element(ns + "Pagina").Value);
                        List<Nota> achadas = notas.Where(n => n.Cnpj == cnpj && n.Numero >= inicial && n.Numero <= final).ToList();
                        List<Nota> pag = achadas.Skip((pagina - 1) * POR_PAGINA).Take(POR_PAGINA).ToList();
                        if (pag.Count == 0)
                            return Erro(raiz, "E180", "Nenhuma NFS-e encontrada na faixa e página informadas.", "Informe uma faixa de NFS-e emitidas.");
                        return new XElement(ns + raiz, new XElement(ns + "ListaNfse", pag.Select(CompNfse),
                            achadas.Count > pagina * POR_PAGINA ? new XElement(ns + "ProximaPagina", pagina + 1) : null));
                    }
                case "CancelarNfse":
                    {
                        Nota nota;
                        XElement erro = Cancela(raiz, cnpj, req.Element(ns + "Pedido"), out nota);
                        return erro ?? new XElement(ns + raiz, new XElement(ns + "RetCancelamento", nota.Cancelamento.Elements()));
                    }
                default:
                    {
                        XElement substituicao = req.Element(ns + "SubstituicaoNfse");
                        XElement rps = substituicao.Element(ns + "Rps");
                        if (BuscaRps(cnpj, ChaveRps(rps)) != null)
                            return Erro(raiz, "E10", "RPS " + ChaveRps(rps) + " já informado.", "Envie um RPS que ainda não foi convertido em NFS-e.");
                        Nota antiga;
                        XElement erro = Cancela(raiz, cnpj, substituicao.Element(ns + "Pedido"), out antiga);
                        if (erro != null)
                            return erro;
                        Nota nova = Emite(cnpj, rps, antiga.Numero.ToString());
                        return new XElement(ns + raiz, new XElement(ns + "RetSubstituicao",
                            new XElement(ns + "NfseSubstituida", CompNfse(antiga)), new XElement(ns + "NfseSubstituidora", CompNfse(nova))));
                    }
            }
        }

        XElement Cancela(string raiz, string cnpj, XElement pedido, out Nota nota)
        {
            string numero = pedido.Descendants(ns + "IdentificacaoNfse").First().Element(ns + "Numero").Value;
            nota = notas.FirstOrDefault(n => n.Cnpj == cnpj && n.Numero.ToString() == numero);
            if (nota == null)
                return Erro(raiz, "E78", "NFS-e " + numero + " inexistente.", "Informe o número de uma NFS-e emitida.");
            if (nota.Cancelamento != null)
                return Erro(raiz, "E79", "NFS-e " + numero + " já está cancelada.", "Informe uma NFS-e que não foi cancelada.");
            nota.Cancelamento = new XElement(ns + "NfseCancelamento", new XAttribute("versao", "2.02"),
                new XElement(ns + "Confirmacao", pedido, new XElement(ns + "DataHora", Data(DateTime.Now))));
            return null;
        }

        Nota Emite(string cnpj, XElement declaracao, string substituida)
        {
            Nota nota = new Nota
            {
                Cnpj = cnpj, Rps = ChaveRps(declaracao), Substituida = substituida, Declaracao = declaracao, DataEmissao = DateTime.Now,
                Numero = notas.Count(n => n.Cnpj == cnpj) + 1, CodigoVerificacao = Guid.NewGuid().ToString("N").Substring(0, 9).ToUpper()
            };
            notas.Add(nota);
            return nota;
        }

        XElement CompNfse(Nota nota)
        {
            XElement servico = nota.Declaracao.Descendants(ns + "Servico").First();
            Func<string, decimal> valor = nome =>
            {
                XElement e = servico.Element(ns + "Valores").Element(ns + nome);
                return e == null ? 0 : decimal.Parse(e.Value, CultureInfo.InvariantCulture);
            };
            decimal baseCalculo = valor("ValorServicos") - valor("ValorDeducoes") - valor("DescontoIncondicionado");
            decimal iss = Math.Round(baseCalculo * valor("Aliquota") / 100, 2);
            decimal liquido = valor("ValorServicos") - valor("ValorPis") - valor("ValorCofins") - valor("ValorInss") - valor("ValorIr") - valor("ValorCsll")
                - valor("OutrasRetencoes") - (servico.Element(ns + "IssRetido").Value == "1" ? iss : 0) - valor("DescontoIncondicionado") - valor("DescontoCondicionado");

            return new XElement(ns + "CompNfse",
                new XElement(ns + "Nfse", new XAttribute("versao", "2.02"),
                    new XElement(ns + "InfNfse", new XAttribute("Id", "nfse" + nota.Numero),
                        new XElement(ns + "Numero", nota.Numero),
                        new XElement(ns + "CodigoVerificacao", nota.CodigoVerificacao),
                        new XElement(ns + "DataEmissao", Data(nota.DataEmissao)),
                        nota.Substituida == null ? null : new XElement(ns + "NfseSubstituida", nota.Substituida),
                        new XElement(ns + "ValoresNfse", new XElement(ns + "BaseCalculo", baseCalculo), new XElement(ns + "Aliquota", valor("Aliquota")),
                            new XElement(ns + "ValorIss", iss), new XElement(ns + "ValorLiquidoNfse", liquido)),
                        Prestador(nota.Cnpj),
                        new XElement(ns + "OrgaoGerador", new XElement(ns + "CodigoMunicipio", CODIGO_PELOTAS), new XElement(ns + "Uf", "RS")),
                        new XElement(ns + "DeclaracaoPrestacaoServico", nota.Declaracao.Elements()))),
                nota.Cancelamento);
        }

        XElement Prestador(string cnpj)
        {
            return prestadores.Elements(ns + "PrestadorServico").FirstOrDefault(p => p.Descendants(ns + "CpfCnpj").First().Value == cnpj);
        }

        Nota BuscaRps(string cnpj, string chave)
        {
            return notas.FirstOrDefault(n => n.Cnpj == cnpj && n.Rps == chave);
        }

        static string ChaveRps(XElement contem)
        {
            XElement id = contem.Descendants(ns + "IdentificacaoRps").First();
            return id.Element(ns + "Numero").Value + "." + id.Element(ns + "Serie").Value + "." + id.Element(ns + "Tipo").Value;
        }

        static string Data(DateTime data)
        {
            return data.ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
        }

        static XElement Erro(string raiz, string codigo, string mensagem, string correcao)
        {
            return new XElement(ns + raiz, new XElement(ns + "ListaMensagemRetorno", new XElement(ns + "MensagemRetorno",
                new XElement(ns + "Codigo", codigo), new XElement(ns + "Mensagem", mensagem), new XElement(ns + "Correcao", correcao))));
        }
    }
}
