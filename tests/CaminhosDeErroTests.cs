using System;
using System.Net;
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

            // The first call cancels the NFS-e named in the example. The second finds that
            // cancellation already recorded and gets E79.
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
            string resposta = "";
            // The one-shot service answers with plain text instead of XML. The plug-in is expected
            // to turn that into its own E99 reply rather than throw.
            plugin.BeltaroEnviarLoteRps(Exemplo<BeltaroEnviarLoteRpsEnvio>("enviar_lote.xml"), ServicoQueResponde("RecepcionarLoteRpsSincrono", "Servico indisponivel"), certificado, ref resposta);

            Assert.Equal("E99", Tag(resposta, "Codigo"));
        }

        [Fact]
        public void MensagemSemCorrecaoChegaAoChamador()
        {
            // A message list with no Correcao element. Both the lot send and the replacement must
            // pass its code through to the caller.
            const string MENSAGEM = "<ListaMensagemRetorno><MensagemRetorno><Codigo>E10</Codigo><Mensagem>RPS ja informado.</Mensagem></MensagemRetorno></ListaMensagemRetorno>";
            string resposta = "";

            plugin.BeltaroEnviarLoteRps(Exemplo<BeltaroEnviarLoteRpsEnvio>("enviar_lote.xml"),
                ServicoQueResponde("RecepcionarLoteRpsSincrono", "<EnviarLoteRpsSincronoResposta xmlns=\"" + NS + "\">" + MENSAGEM + "</EnviarLoteRpsSincronoResposta>"), certificado, ref resposta);
            Assert.Equal("E10", Tag(resposta, "Codigo"));

            plugin.BeltaroEnviarLoteRps(Exemplo<BeltaroEnviarLoteRpsEnvio>("substituir.xml"),
                ServicoQueResponde("SubstituirNfse", "<SubstituirNfseResposta xmlns=\"" + NS + "\">" + MENSAGEM + "</SubstituirNfseResposta>"), certificado, ref resposta);
            Assert.Equal("E10", Tag(resposta, "Codigo"));
            // The plug-in must not add a Correcao that the service did not send.
            Assert.DoesNotContain("Correcao", resposta);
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
            // The failure has to come from the plug-in's own check of the missing token, before
            // any connection is tried.
            Assert.Contains("Token", erro.Message);
        }
    }
}
