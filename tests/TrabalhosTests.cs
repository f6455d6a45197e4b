/*
 * xUnit tests that drive each plug-in operation: version, URLs, asynchronous and synchronous batch
 * sending, batch query, query by RPS, range query, cancelling and substitution. Each test reads
 * the reply string, either by a single tag through Tag or by deserialising it with Le into the
 * generated response types. Most query, cancel and substitute tests send the example batch first,
 * so the notes they look up exist. Two tests also check files left in the working directory: a
 * batch record and the request log.
 */
using System.IO;
using System.Linq;
using nfsetipos;
using Xunit;

namespace tests
{
    /// <summary>One test a job, through the plug-in as the start joins it.</summary>
    public class TrabalhosTests : ComServico
    {
        [Fact]
        public void Versao()
        {
            // The plug-in fills versao through ref, so it starts empty and the test expects "6"
            // afterwards.
            string versao = "";
            plugin.Versao(ref versao);
            Assert.Equal("6", versao);
        }

        [Fact]
        public void RetornaURLs()
        {
            string producao = "", homologacao = "";
            // Only the prefixes are asserted, so a change to the path after the host does not fail
            // the test.
            plugin.RetornaURLs(ref producao, ref homologacao);
            Assert.StartsWith("https://ws.pelotas.rs.gov.br/", producao);
            Assert.StartsWith("https://wshomo.pelotas.rs.gov.br/", homologacao);
        }

        [Fact]
        public void EnviaLoteDeDoisRps()
        {
            // The reply must echo batch number 1, and its Protocolo must be digits only. The
            // substitution test later expects a protocol that is not.
            string resposta = EnviaLote("h");

            Assert.Equal("1", Tag(resposta, "NumeroLote"));
            Assert.Matches("^[0-9]+$", Tag(resposta, "Protocolo"));
        }

        [Fact]
        public void EnviaLoteSincrono()
        {
            string resposta = "";
            // The assertions match EnviaLoteDeDoisRps, so the synchronous route must give the same
            // batch number and a numeric protocol.
            plugin.BeltaroEnviarLoteRpsSincrono(Exemplo<BeltaroEnviarLoteRpsEnvio>("enviar_lote.xml"), url, certificado, 3, 1000, ref resposta);

            Assert.Equal("1", Tag(resposta, "NumeroLote"));
            Assert.Matches("^[0-9]+$", Tag(resposta, "Protocolo"));
        }

        [Fact]
        public void ConsultaLoteEmProducaoDevolveAsDuasNfseEGravaORegistro()
        {
            // The protocol is taken from the send reply and passed straight to the query, so the
            // send has to happen first within this test.
            string resposta = ConsultaLote(Tag(EnviaLote("p"), "Protocolo"), "p");

            ConsultarLoteRpsResposta lote = Le<ConsultarLoteRpsResposta>(resposta);
            Assert.Equal(4, lote.Situacao);
            // Item holds one of several choices, and this cast throws if the reply carries
            // anything other than a note list.
            tcCompNfse[] notas = ((ConsultarLoteRpsRespostaListaNfse)lote.Item).CompNfse;
            Assert.Equal(new[] { "1", "2" }, notas.Select(n => n.Nfse.InfNfse.Numero));
            // Every returned note's tomador must be serialised with the Cnpj element choice, not
            // Cpf.
            Assert.All(notas, n => Assert.Equal(ItemChoiceType.Cnpj, n.Nfse.InfNfse.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Tomador.IdentificacaoTomador.CpfCnpj.ItemElementName));
            // The relative path with a backslash is resolved against the working directory, and
            // only the file's first line is checked.
            Assert.Equal("1", File.ReadAllLines("lotes\\11222333000181.1.A")[0]);
        }

        [Fact]
        public void ConsultaNfsePorRps()
        {
            EnviaLote("h");
            string resposta = "";
            // This query passes null where the send calls pass the certificate.
            plugin.BeltaroConsultarNfseRps(Exemplo<BeltaroConsultarNfseRpsEnvio>("consultar_nfse_rps.xml"), url, null, ref resposta);

            tcInfNfse nfse = ((tcCompNfse)Le<ConsultarNfseRpsResposta>(resposta).Item).Nfse.InfNfse;
            tcInfDeclaracaoPrestacaoServico declaracao = nfse.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico;
            Assert.Equal("2", nfse.Numero);
            Assert.Equal("2", declaracao.Rps.IdentificacaoRps.Numero);
            Assert.Equal(ItemChoiceType.Cnpj, declaracao.Prestador.CpfCnpj.ItemElementName);
            Assert.Equal(ItemChoiceType.Cnpj, declaracao.Tomador.IdentificacaoTomador.CpfCnpj.ItemElementName);
            // An absent country code must stay unset rather than come back with a default, while
            // ResponsavelRetencao must be present with value 1.
            Assert.False(declaracao.Tomador.Endereco.CodigoPaisSpecified);
            Assert.True(declaracao.Servico.ResponsavelRetencaoSpecified);
            Assert.Equal(1, declaracao.Servico.ResponsavelRetencao);
            // The decimal literal makes this an exact comparison of the net value.
            Assert.Equal(730.80m, nfse.ValoresNfse.ValorLiquidoNfse);
        }

        [Fact]
        public void ConsultaFaixaComDuasNfse()
        {
            EnviaLote("h");
            string resposta = "";
            plugin.BeltaroConsultarNfse(Exemplo<BeltaroConsultarNfseEnvio>("consultar_nfse_faixa.xml"), url, null, ref resposta);

            tcCompNfse[] notas = ((ConsultarNfseFaixaRespostaListaNfse)Le<ConsultarNfseFaixaResposta>(resposta).Item).CompNfse;
            Assert.Equal(new[] { "1", "2" }, notas.Select(n => n.Nfse.InfNfse.Numero));
        }

        [Fact]
        public void ConsultaNfseDeTomadorSemIdentificacaoESemCep()
        {
            BeltaroEnviarLoteRpsEnvio lote = Exemplo<BeltaroEnviarLoteRpsEnvio>("enviar_lote.xml");
            // The first RPS loses its whole tomador identification and the second only its postal
            // code. The range query then checks that both omissions come back as null.
            lote.EnviarLoteRpsEnvio.LoteRps.ListaRps[0].InfDeclaracaoPrestacaoServico.Tomador.IdentificacaoTomador = null;
            lote.EnviarLoteRpsEnvio.LoteRps.ListaRps[1].InfDeclaracaoPrestacaoServico.Tomador.Endereco.Cep = null;
            string resposta = "";
            // resposta is reused by ref for both calls, so the send reply is overwritten without
            // being checked.
            plugin.BeltaroEnviarLoteRps(lote, url, certificado, ref resposta);

            plugin.BeltaroConsultarNfse(Exemplo<BeltaroConsultarNfseEnvio>("consultar_nfse_faixa.xml"), url, null, ref resposta);

            // Indexing by 0 and 1 assumes the notes come back in the same order as the ListaRps
            // entries.
            tcDadosTomador[] tomadores = ((ConsultarNfseFaixaRespostaListaNfse)Le<ConsultarNfseFaixaResposta>(resposta).Item).CompNfse
                .Select(n => n.Nfse.InfNfse.DeclaracaoPrestacaoServico.InfDeclaracaoPrestacaoServico.Tomador).ToArray();
            Assert.Null(tomadores[0].IdentificacaoTomador);
            Assert.Equal("Cliente Exemplo SA", tomadores[0].RazaoSocial);
            Assert.Null(tomadores[1].Endereco.Cep);
        }

        [Fact]
        public void CancelaNfse()
        {
            EnviaLote("h");
            string resposta = "";
            plugin.BeltaroCancelarNfse(Exemplo<BeltaroCancelarNfseEnvio>("cancelar_nfse.xml"), url, certificado, ref resposta);

            // The reply is reached through a choice cast to RetCancelamento and then the first
            // cancellation's confirmed request.
            tcIdentificacaoNfse nfse = ((RetCancelamento)Le<CancelarNfseResposta>(resposta).Item).NfseCancelamento[0].Confirmacao.Pedido.InfPedidoCancelamento.IdentificacaoNfse;
            Assert.Equal("2", nfse.Numero);
            Assert.Equal(ItemChoiceType.Cnpj, nfse.CpfCnpj.ItemElementName);
        }

        [Fact]
        public void SubstituiNfseEConsultaOProtocoloNumeroSerieTipo()
        {
            // The batch is sent and queried before the substitution is sent.
            ConsultaLote(Tag(EnviaLote("h"), "Protocolo"), "h");
            string resposta = "";
            plugin.BeltaroEnviarLoteRps(Exemplo<BeltaroEnviarLoteRpsEnvio>("substituir.xml"), url, certificado, ref resposta);
            Assert.Equal("3.A.1", Tag(resposta, "Protocolo"));

            // The non-numeric protocol returned by the substitution is used directly as the query
            // key.
            ConsultarLoteRpsResposta lote = Le<ConsultarLoteRpsResposta>(ConsultaLote("3.A.1", "h"));
            Assert.Equal(4, lote.Situacao);
            // Single throws unless exactly one note is listed.
            tcInfNfse nova = ((ConsultarLoteRpsRespostaListaNfse)lote.Item).CompNfse.Single().Nfse.InfNfse;
            Assert.Equal("3", nova.Numero);
            Assert.Equal("1", nova.NfseSubstituida);
        }

        [Fact]
        public void SubstituicaoDePrestadorComCpfEnviaCpf()
        {
            BeltaroEnviarLoteRpsEnvio envio = Exemplo<BeltaroEnviarLoteRpsEnvio>("substituir.xml");
            // The batch-level document and the provider's document are both switched. Each gets
            // the element choice and the value set together, so the serialiser writes a Cpf
            // element.
            foreach (tcCpfCnpj documento in new[] { envio.EnviarLoteRpsEnvio.LoteRps.CpfCnpj, envio.EnviarLoteRpsEnvio.LoteRps.ListaRps[0].InfDeclaracaoPrestacaoServico.Prestador.CpfCnpj })
            {
                documento.ItemElementName = ItemChoiceType.Cpf;
                documento.Item = "12345678909";
            }
            string resposta = "";
            plugin.BeltaroEnviarLoteRps(envio, url, certificado, ref resposta);

            // The stand-in knows no such provider; what counts is the request the plug-in sent.
            string enviado = File.ReadAllText("integrador_nfse.log");
            Assert.Contains("<Cpf>12345678909</Cpf>", enviado);
            // The same digits must not also appear inside a Cnpj element of the logged request.
            Assert.DoesNotContain("<Cnpj>12345678909</Cnpj>", enviado);
        }
    }
}
