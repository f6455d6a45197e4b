using System;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using nfsetipos;
using Xunit;

namespace tests
{
    /// <summary>The error paths that the jobs rest on.</summary>
    public class CaminhosDeErroTests : ComServico
    {
        [Fact]
        public void RespostaComMensagensViraListaMensagemRetorno()
        {
            ConsultarLoteRpsResposta desconhecido = Le<ConsultarLoteRpsResposta>(ConsultaLote("999", "h"));
            Assert.Equal("E86", ((ListaMensagemRetorno)desconhecido.Item).MensagemRetorno[0].Codigo);

            string semNfse = ConsultaLote("9.A.1", "h");
            Assert.Equal("3", Tag(semNfse, "Situacao"));
            Assert.Equal("E92", Tag(semNfse, "Codigo"));

            EnviaLote("h");
            Assert.Equal("E10", Tag(EnviaLote("h"), "Codigo"));

            BeltaroConsultarNfseEnvio faixa = Exemplo<BeltaroConsultarNfseEnvio>("consultar_nfse_faixa.xml");
            faixa.ConsultarNfseFaixaEnvio.Faixa.NumeroNfseInicial = "100";
            faixa.ConsultarNfseFaixaEnvio.Faixa.NumeroNfseFinal = "200";
            string resposta = "";
            plugin.BeltaroConsultarNfse(faixa, url, null, ref resposta);
            Assert.Equal("E180", ((ListaMensagemRetorno)Le<ConsultarNfseFaixaResposta>(resposta).Item).MensagemRetorno[0].Codigo);

            plugin.BeltaroCancelarNfse(Exemplo<BeltaroCancelarNfseEnvio>("cancelar_nfse.xml"), url, certificado, ref resposta);
            plugin.BeltaroCancelarNfse(Exemplo<BeltaroCancelarNfseEnvio>("cancelar_nfse.xml"), url, certificado, ref resposta);
            Assert.Equal("E79", ((ListaMensagemRetorno)Le<CancelarNfseResposta>(resposta).Item).MensagemRetorno[0].Codigo);

            // No lot query recorded the replaced RPS's NFS-e, so the replacement names none.
            plugin.BeltaroEnviarLoteRps(Exemplo<BeltaroEnviarLoteRpsEnvio>("substituir.xml"), url, certificado, ref resposta);
            Assert.Equal("E78", Tag(resposta, "Codigo"));
        }

        [Fact]
        public void RespostaIlegivelViraE99()
        {
            int porta = PortaLivre();
            HttpListener servidor = new HttpListener();
            servidor.Prefixes.Add("http://127.0.0.1:" + porta + "/");
            servidor.Start();
            Task.Run(() =>
            {
                HttpListenerContext ctx = servidor.GetContext();
                byte[] corpo = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:tns=\"http://nfse.abrasf.org.br/\">"
                    + "<soap:Body><tns:RecepcionarLoteRpsSincronoResponse soap:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\"><return><outputXML>Servico indisponivel</outputXML></return>"
                    + "</tns:RecepcionarLoteRpsSincronoResponse></soap:Body></soap:Envelope>");
                ctx.Response.ContentType = "text/xml; charset=utf-8";
                ctx.Response.OutputStream.Write(corpo, 0, corpo.Length);
                ctx.Response.Close();
            });

            string resposta = "";
            plugin.BeltaroEnviarLoteRps(Exemplo<BeltaroEnviarLoteRpsEnvio>("enviar_lote.xml"), "http://127.0.0.1:" + porta + "/", certificado, ref resposta);
            servidor.Close();

            Assert.Equal("E99", Tag(resposta, "Codigo"));
        }

        [Fact]
        public void PedidoForaDoSchemaLancaAntesDeEnviar()
        {
            BeltaroConsultarNfseRpsEnvio envio = Exemplo<BeltaroConsultarNfseRpsEnvio>("consultar_nfse_rps.xml");
            envio.ConsultarNfseRpsEnvio.Prestador.CpfCnpj.Item = "99999999000191"; // not in integrador_nfse.xml: no token
            string resposta = "";

            // Nothing listens there: a request that got through would end in a WebException.
            Exception erro = Assert.ThrowsAny<Exception>(() => plugin.BeltaroConsultarNfseRps(envio, "http://127.0.0.1:" + PortaLivre() + "/", null, ref resposta));
            Assert.IsNotType<WebException>(erro);
            Assert.Contains("Token", erro.Message);
        }
    }
}
