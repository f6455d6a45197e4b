/*
 * Declares what a city plug-in offers the integrator. Versao and RetornaURLs only fill ref
 * strings. Each of the six job methods takes a typed request, the endpoint url and a certificate,
 * and hands its result back through ref resposta. The example host passes a null certificate when
 * none is given on its command line.
 */
using System;
using System.Security.Cryptography.X509Certificates;

namespace nfsecomum
{
    /// <summary>
    /// The interface through which the integrator loads a city plug-in and hands it its requests.
    /// </summary>
    public interface IPluginSolucao
    {
        void Versao(ref string versao);

        void RetornaURLs(ref String producao, ref String homologacao);

        void BeltaroEnviarLoteRps(nfsetipos.BeltaroEnviarLoteRpsEnvio envio, String url, X509Certificate2 certificado, ref String resposta);

        /// <summary>
        /// Same shape as the asynchronous send, plus two integers; the example host passes 1 for
        /// tentativas and 0 for intervalo.
        /// </summary>
        void BeltaroEnviarLoteRpsSincrono(nfsetipos.BeltaroEnviarLoteRpsEnvio envio, String url, X509Certificate2 certificado, int tentativas, int intervalo, ref String resposta);

        void BeltaroConsultarLoteRps(nfsetipos.BeltaroConsultarLoteRpsEnvio envio, String url, X509Certificate2 certificado, ref String resposta);

        void BeltaroConsultarNfseRps(nfsetipos.BeltaroConsultarNfseRpsEnvio envio, String url, X509Certificate2 certificado, ref String resposta);

        void BeltaroConsultarNfse(nfsetipos.BeltaroConsultarNfseEnvio envio, String url, X509Certificate2 certificado, ref String resposta);

        void BeltaroCancelarNfse(nfsetipos.BeltaroCancelarNfseEnvio envio, String url, X509Certificate2 certificado, ref String resposta);
    }
}
