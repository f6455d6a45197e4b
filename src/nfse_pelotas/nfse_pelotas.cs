using System;
using System.CodeDom.Compiler;
using System.Security.Cryptography.X509Certificates;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml;
using System.Xml.Serialization;
namespace nfse_pelotas {
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd", IncludeInSchema=false)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public enum ItemChoiceType {
		
		/// <remarks/>
		Cnpj,
		
		/// <remarks/>
		Cpf,
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2000/09/xmldsig#", IncludeInSchema=false)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public enum ItemsChoiceType {
		
		/// <remarks/>
		[System.Xml.Serialization.XmlEnumAttribute("##any:")]
		Item,
		
		/// <remarks/>
		X509CRL,
		
		/// <remarks/>
		X509Certificate,
		
		/// <remarks/>
		X509IssuerSerial,
		
		/// <remarks/>
		X509SKI,
		
		/// <remarks/>
		X509SubjectName,
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2000/09/xmldsig#", IncludeInSchema=false)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public enum ItemsChoiceType1 {
		
		/// <remarks/>
		[System.Xml.Serialization.XmlEnumAttribute("##any:")]
		Item,
		
		/// <remarks/>
		PGPKeyID,
		
		/// <remarks/>
		PGPKeyPacket,
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.w3.org/2000/09/xmldsig#", IncludeInSchema=false)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public enum ItemsChoiceType2 {
		
		/// <remarks/>
		[System.Xml.Serialization.XmlEnumAttribute("##any:")]
		Item,
		
		/// <remarks/>
		KeyName,
		
		/// <remarks/>
		KeyValue,
		
		/// <remarks/>
		MgmtData,
		
		/// <remarks/>
		PGPData,
		
		/// <remarks/>
		RetrievalMethod,
		
		/// <remarks/>
		SPKIData,
		
		/// <remarks/>
		X509Data,
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd", IncludeInSchema=false)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public enum ItemsChoiceType3 {
		
		/// <remarks/>
		DataRecebimento,
		
		/// <remarks/>
		ListaMensagemRetorno,
		
		/// <remarks/>
		NumeroLote,
		
		/// <remarks/>
		Protocolo,
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd", IsNullable=false)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class EnviarLoteRpsEnvio {
		
		/// <remarks/>
		public tcLoteRps LoteRps;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class tcLoteRps {
		
		/// <remarks/>
		public string NumeroLote;
		
		/// <remarks/>
		public tcCpfCnpj CpfCnpj;
		
		/// <remarks/>
		public string InscricaoMunicipal;
		
		/// <remarks/>
		public string Token;
		
		/// <remarks/>
		public int QuantidadeRps;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlArrayItemAttribute("Rps", IsNullable=false)]
		public tcDeclaracaoPrestacaoServico[] ListaRps;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Id;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string versao;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class tcDeclaracaoPrestacaoServico {
		
		/// <remarks/>
		public tcInfDeclaracaoPrestacaoServico InfDeclaracaoPrestacaoServico;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class tcInfDeclaracaoPrestacaoServico {
		
		/// <remarks/>
		public tcInfRps Rps;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(DataType="date")]
		public System.DateTime Competencia;
		
		/// <remarks/>
		public tcDadosServico Servico;
		
		/// <remarks/>
		public tcIdentificacaoPrestador Prestador;
		
		/// <remarks/>
		public tcDadosTomador Tomador;
		
		/// <remarks/>
		public tcDadosIntermediario Intermediario;
		
		/// <remarks/>
		public sbyte RegimeEspecialTributacao;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool RegimeEspecialTributacaoSpecified;
		
		/// <remarks/>
		public sbyte OptanteSimplesNacional;
		
		/// <remarks/>
		public sbyte IncentivoFiscal;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Id;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class tcDadosIntermediario {
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class tcInfRps {
		
		/// <remarks/>
		public tcIdentificacaoRps IdentificacaoRps;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute(DataType="date")]
		public System.DateTime DataEmissao;
		
		/// <remarks/>
		public sbyte Status;
		
		/// <remarks/>
		public tcIdentificacaoRps RpsSubstituido;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Id;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class tcIdentificacaoRps {
		
		/// <remarks/>
		public string Numero;
		
		/// <remarks/>
		public string Serie;
		
		/// <remarks/>
		public sbyte Tipo;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class tcDadosServico {
		
		/// <remarks/>
		public tcValoresDeclaracaoServico Valores;
		
		/// <remarks/>
		public sbyte IssRetido;
		
		/// <remarks/>
		public sbyte ResponsavelRetencao;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ResponsavelRetencaoSpecified;
		
		/// <remarks/>
		public string ItemListaServico;
		
		/// <remarks/>
		public int CodigoCnae;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool CodigoCnaeSpecified;
		
		/// <remarks/>
		public string CodigoTributacaoMunicipio;
		
		/// <remarks/>
		public string Discriminacao;
		
		/// <remarks/>
		public int CodigoMunicipio;
		
		/// <remarks/>
		public int CodigoPais;
		
		/// <remarks/>
		public sbyte ExigibilidadeISS;
		
		/// <remarks/>
		public int MunicipioIncidencia;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool MunicipioIncidenciaSpecified;
		
		/// <remarks/>
		public string NumeroProcesso;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class tcValoresDeclaracaoServico {
		
		/// <remarks/>
		public decimal ValorServicos;
		
		/// <remarks/>
		public decimal ValorDeducoes;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ValorDeducoesSpecified;
		
		/// <remarks/>
		public decimal ValorPis;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ValorPisSpecified;
		
		/// <remarks/>
		public decimal ValorCofins;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ValorCofinsSpecified;
		
		/// <remarks/>
		public decimal ValorInss;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ValorInssSpecified;
		
		/// <remarks/>
		public decimal ValorIr;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ValorIrSpecified;
		
		/// <remarks/>
		public decimal ValorCsll;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ValorCsllSpecified;
		
		/// <remarks/>
		public decimal OutrasRetencoes;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool OutrasRetencoesSpecified;
		
		/// <remarks/>
		public decimal ValorIss;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ValorIssSpecified;
		
		/// <remarks/>
		public decimal Aliquota;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool AliquotaSpecified;
		
		/// <remarks/>
		public decimal DescontoIncondicionado;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool DescontoIncondicionadoSpecified;
		
		/// <remarks/>
		public decimal DescontoCondicionado;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool DescontoCondicionadoSpecified;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class tcIdentificacaoPrestador {
		
		/// <remarks/>
		public tcCpfCnpj CpfCnpj;
		
		/// <remarks/>
		public string InscricaoMunicipal;
		
		/// <remarks/>
		public string Token;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class tcCpfCnpj {
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("Cnpj", typeof(string))]
		[System.Xml.Serialization.XmlElementAttribute("Cpf", typeof(string))]
		[System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemElementName")]
		public string Item;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public ItemChoiceType ItemElementName;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class tcDadosTomador {
		
		/// <remarks/>
		public tcIdentificacaoTomador IdentificacaoTomador;
		
		/// <remarks/>
		public string RazaoSocial;
		
		/// <remarks/>
		public tcEndereco Endereco;
		
		/// <remarks/>
		public tcContato Contato;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class tcIdentificacaoTomador {
		
		/// <remarks/>
		public tcCpfCnpj CpfCnpj;
		
		/// <remarks/>
		public string InscricaoMunicipal;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class tcEndereco {
		
		/// <remarks/>
		public string Endereco;
		
		/// <remarks/>
		public string Numero;
		
		/// <remarks/>
		public string Complemento;
		
		/// <remarks/>
		public string Bairro;
		
		/// <remarks/>
		public int CodigoMunicipio;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool CodigoMunicipioSpecified;
		
		/// <remarks/>
		public string Uf;
		
		/// <remarks/>
		public string CodigoPais;
		
		/// <remarks/>
		public string Cep;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class tcContato {
		
		/// <remarks/>
		public string Telefone;
		
		/// <remarks/>
		public string Email;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd", IsNullable=false)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class SubstituirNfseEnvio {
		
		/// <remarks/>
		public SubstituirNfseEnvioSubstituicaoNfse SubstituicaoNfse;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class SubstituirNfseEnvioSubstituicaoNfse {
		
		/// <remarks/>
		public tcPedidoCancelamento Pedido;
		
		/// <remarks/>
		public tcDeclaracaoPrestacaoServico Rps;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Id;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class tcPedidoCancelamento {
		
		/// <remarks/>
		public tcInfPedidoCancelamento InfPedidoCancelamento;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class tcInfPedidoCancelamento {
		
		/// <remarks/>
		public tcIdentificacaoNfse IdentificacaoNfse;
		
		/// <remarks/>
		public sbyte CodigoCancelamento;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool CodigoCancelamentoSpecified;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Id;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class tcIdentificacaoNfse {
		
		/// <remarks/>
		public string Numero;
		
		/// <remarks/>
		public tcCpfCnpj CpfCnpj;
		
		/// <remarks/>
		public string InscricaoMunicipal;
		
		/// <remarks/>
		public int CodigoMunicipio;
		
		/// <remarks/>
		public string Token;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd", IsNullable=false)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class ConsultarLoteRpsEnvio {
		
		/// <remarks/>
		public tcIdentificacaoPrestador Prestador;
		
		/// <remarks/>
		public string Protocolo;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd", IsNullable=false)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class ConsultarNfseRpsEnvio {
		
		/// <remarks/>
		public tcIdentificacaoRps IdentificacaoRps;
		
		/// <remarks/>
		public tcIdentificacaoPrestador Prestador;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd", IsNullable=false)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class ConsultarNfseFaixaEnvio {
		
		/// <remarks/>
		public tcIdentificacaoPrestador Prestador;
		
		/// <remarks/>
		public ConsultarNfseFaixaEnvioFaixa Faixa;
		
		/// <remarks/>
		public string Pagina;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class ConsultarNfseFaixaEnvioFaixa {
		
		/// <remarks/>
		public string NumeroNfseInicial;
		
		/// <remarks/>
		public string NumeroNfseFinal;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd", IsNullable=false)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class CancelarNfseEnvio {
		
		/// <remarks/>
		public tcPedidoCancelamento Pedido;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd", IsNullable=false)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class EnviarLoteRpsResposta {
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("DataRecebimento", typeof(System.DateTime))]
		[System.Xml.Serialization.XmlElementAttribute("ListaMensagemRetorno", typeof(ListaMensagemRetorno))]
		[System.Xml.Serialization.XmlElementAttribute("NumeroLote", typeof(string))]
		[System.Xml.Serialization.XmlElementAttribute("Protocolo", typeof(string))]
		[System.Xml.Serialization.XmlChoiceIdentifierAttribute("ItemsElementName")]
		public object[] Items;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public ItemsChoiceType3[] ItemsElementName;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd", IsNullable=false)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class ConsultarLoteRpsResposta {
		
		/// <remarks/>
		public sbyte Situacao;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("ListaMensagemRetorno", typeof(ListaMensagemRetorno))]
		[System.Xml.Serialization.XmlElementAttribute("ListaMensagemRetornoLote", typeof(ListaMensagemRetornoLote))]
		[System.Xml.Serialization.XmlElementAttribute("ListaNfse", typeof(ConsultarLoteRpsRespostaListaNfse))]
		public object Item;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class ConsultarLoteRpsRespostaListaNfse {
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("CompNfse")]
		public tcCompNfse[] CompNfse;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd", IsNullable=false)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class ConsultarNfseRpsResposta {
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("CompNfse", typeof(tcCompNfse))]
		[System.Xml.Serialization.XmlElementAttribute("ListaMensagemRetorno", typeof(ListaMensagemRetorno))]
		public object Item;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd", IsNullable=false)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class ConsultarNfseFaixaResposta {
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("ListaMensagemRetorno", typeof(ListaMensagemRetorno))]
		[System.Xml.Serialization.XmlElementAttribute("ListaNfse", typeof(ConsultarNfseFaixaRespostaListaNfse))]
		public object Item;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class ConsultarNfseFaixaRespostaListaNfse {
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("CompNfse")]
		public tcCompNfse[] CompNfse;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd", IsNullable=false)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class CancelarNfseResposta {
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("ListaMensagemRetorno", typeof(ListaMensagemRetorno))]
		[System.Xml.Serialization.XmlElementAttribute("RetCancelamento", typeof(tcCancelamentoNfse))]
		public object Item;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd", IsNullable=false)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class ListaMensagemRetorno {
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("MensagemRetorno")]
		public tcMensagemRetorno[] MensagemRetorno;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.Xml.Serialization.XmlRootAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd", IsNullable=false)]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class ListaMensagemRetornoLote {
		
		/// <remarks/>
		[System.Xml.Serialization.XmlElementAttribute("MensagemRetorno")]
		public tcMensagemRetornoLote[] MensagemRetorno;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class tcMensagemRetorno {
		
		/// <remarks/>
		public string Codigo;
		
		/// <remarks/>
		public string Mensagem;
		
		/// <remarks/>
		public string Correcao;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class tcMensagemRetornoLote {
		
		/// <remarks/>
		public tcIdentificacaoRps IdentificacaoRps;
		
		/// <remarks/>
		public string Codigo;
		
		/// <remarks/>
		public string Mensagem;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class tcCompNfse {
		
		/// <remarks/>
		public tcNfse Nfse;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class tcNfse {
		
		/// <remarks/>
		public tcInfNfse InfNfse;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class tcInfNfse {
		
		/// <remarks/>
		public string Numero;
		
		/// <remarks/>
		public string CodigoVerificacao;
		
		/// <remarks/>
		public System.DateTime DataEmissao;
		
		/// <remarks/>
		public string NfseSubstituida;
		
		/// <remarks/>
		public tcValoresNfse ValoresNfse;
		
		/// <remarks/>
		public decimal ValorCredito;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ValorCreditoSpecified;
		
		/// <remarks/>
		public tcIdentificacaoOrgaoGerador OrgaoGerador;
		
		/// <remarks/>
		public tcDeclaracaoPrestacaoServico DeclaracaoPrestacaoServico;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlAttributeAttribute()]
		public string Id;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class tcValoresNfse {
		
		/// <remarks/>
		public decimal BaseCalculo;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool BaseCalculoSpecified;
		
		/// <remarks/>
		public decimal Aliquota;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool AliquotaSpecified;
		
		/// <remarks/>
		public decimal ValorIss;
		
		/// <remarks/>
		[System.Xml.Serialization.XmlIgnoreAttribute()]
		public bool ValorIssSpecified;
		
		/// <remarks/>
		public decimal ValorLiquidoNfse;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class tcIdentificacaoOrgaoGerador {
		
		/// <remarks/>
		public int CodigoMunicipio;
		
		/// <remarks/>
		public string Uf;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class tcCancelamentoNfse {
		
		/// <remarks/>
		public tcConfirmacaoCancelamento Confirmacao;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.XmlTypeAttribute(Namespace="http://www.abrasf.org.br/nfse.xsd")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
	[System.Serializable()]
	public class tcConfirmacaoCancelamento {
		
		/// <remarks/>
		public tcPedidoCancelamento Pedido;
		
		/// <remarks/>
		public System.DateTime DataHora;
	}
}
