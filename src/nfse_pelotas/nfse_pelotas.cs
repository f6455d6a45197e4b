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
}
