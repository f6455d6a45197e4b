using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using nfsecomum;
using nfse_pelotas;
using proxy_prod_pelotas;
namespace proxy_prod_pelotas {
	/// <remarks/>
	[System.Web.Services.WebServiceBindingAttribute(Name="INfsebinding", Namespace="http://nfse.abrasf.org.br")]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class INfseservice : System.Web.Services.Protocols.SoapHttpClientProtocol {
		
		/// <remarks/>
		public INfseservice() {
			this.Url = "http://ws.pelotas.rs.gov.br/wsnfse/NfseWSISAPI.dll/soap/INfse";
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("http://nfse.abrasf.org.br/CancelarNfse", RequestNamespace="http://nfse.abrasf.org.br/", ResponseNamespace="http://nfse.abrasf.org.br/")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public output CancelarNfse(input parameters) {
			object[] results = this.Invoke("CancelarNfse", new object[] {
			parameters});
			return ((output)(results[0]));
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginCancelarNfse(input parameters, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("CancelarNfse", new object[] {
			parameters}, callback, asyncState);
		}
		
		/// <remarks/>
		public output EndCancelarNfse(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((output)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("http://nfse.abrasf.org.br/ConsultarLoteRps", RequestNamespace="http://nfse.abrasf.org.br/", ResponseNamespace="http://nfse.abrasf.org.br/")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public output ConsultarLoteRps(input parameters) {
			object[] results = this.Invoke("ConsultarLoteRps", new object[] {
			parameters});
			return ((output)(results[0]));
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginConsultarLoteRps(input parameters, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("ConsultarLoteRps", new object[] {
			parameters}, callback, asyncState);
		}
		
		/// <remarks/>
		public output EndConsultarLoteRps(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((output)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("http://nfse.abrasf.org.br/ConsultarNfseServicoPrestado", RequestNamespace="http://nfse.abrasf.org.br/", ResponseNamespace="http://nfse.abrasf.org.br/")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public output ConsultarNfseServicoPrestado(input parameters) {
			object[] results = this.Invoke("ConsultarNfseServicoPrestado", new object[] {
			parameters});
			return ((output)(results[0]));
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginConsultarNfseServicoPrestado(input parameters, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("ConsultarNfseServicoPrestado", new object[] {
			parameters}, callback, asyncState);
		}
		
		/// <remarks/>
		public output EndConsultarNfseServicoPrestado(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((output)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("http://nfse.abrasf.org.br/ConsultarNfseServicoTomado", RequestNamespace="http://nfse.abrasf.org.br/", ResponseNamespace="http://nfse.abrasf.org.br/")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public output ConsultarNfseServicoTomado(input parameters) {
			object[] results = this.Invoke("ConsultarNfseServicoTomado", new object[] {
			parameters});
			return ((output)(results[0]));
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginConsultarNfseServicoTomado(input parameters, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("ConsultarNfseServicoTomado", new object[] {
			parameters}, callback, asyncState);
		}
		
		/// <remarks/>
		public output EndConsultarNfseServicoTomado(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((output)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("http://nfse.abrasf.org.br/ConsultarNfsePorFaixa", RequestNamespace="http://nfse.abrasf.org.br/", ResponseNamespace="http://nfse.abrasf.org.br/")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public output ConsultarNfsePorFaixa(input parameters) {
			object[] results = this.Invoke("ConsultarNfsePorFaixa", new object[] {
			parameters});
			return ((output)(results[0]));
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginConsultarNfsePorFaixa(input parameters, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("ConsultarNfsePorFaixa", new object[] {
			parameters}, callback, asyncState);
		}
		
		/// <remarks/>
		public output EndConsultarNfsePorFaixa(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((output)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("http://nfse.abrasf.org.br/ConsultarNfsePorRps", RequestNamespace="http://nfse.abrasf.org.br/", ResponseNamespace="http://nfse.abrasf.org.br/")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public output ConsultarNfsePorRps(input parameters) {
			object[] results = this.Invoke("ConsultarNfsePorRps", new object[] {
			parameters});
			return ((output)(results[0]));
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginConsultarNfsePorRps(input parameters, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("ConsultarNfsePorRps", new object[] {
			parameters}, callback, asyncState);
		}
		
		/// <remarks/>
		public output EndConsultarNfsePorRps(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((output)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("http://nfse.abrasf.org.br/RecepcionarLoteRps", RequestNamespace="http://nfse.abrasf.org.br/", ResponseNamespace="http://nfse.abrasf.org.br/")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public output RecepcionarLoteRps(input parameters) {
			object[] results = this.Invoke("RecepcionarLoteRps", new object[] {
			parameters});
			return ((output)(results[0]));
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginRecepcionarLoteRps(input parameters, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("RecepcionarLoteRps", new object[] {
			parameters}, callback, asyncState);
		}
		
		/// <remarks/>
		public output EndRecepcionarLoteRps(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((output)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("http://nfse.abrasf.org.br/GerarNfse", RequestNamespace="http://nfse.abrasf.org.br/", ResponseNamespace="http://nfse.abrasf.org.br/")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public output GerarNfse(input parameters) {
			object[] results = this.Invoke("GerarNfse", new object[] {
			parameters});
			return ((output)(results[0]));
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginGerarNfse(input parameters, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("GerarNfse", new object[] {
			parameters}, callback, asyncState);
		}
		
		/// <remarks/>
		public output EndGerarNfse(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((output)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("http://nfse.abrasf.org.br/SubstituirNfse", RequestNamespace="http://nfse.abrasf.org.br/", ResponseNamespace="http://nfse.abrasf.org.br/")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public output SubstituirNfse(input parameters) {
			object[] results = this.Invoke("SubstituirNfse", new object[] {
			parameters});
			return ((output)(results[0]));
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginSubstituirNfse(input parameters, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("SubstituirNfse", new object[] {
			parameters}, callback, asyncState);
		}
		
		/// <remarks/>
		public output EndSubstituirNfse(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((output)(results[0]));
		}
		
		/// <remarks/>
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("http://nfse.abrasf.org.br/RecepcionarLoteRpsSincrono", RequestNamespace="http://nfse.abrasf.org.br/", ResponseNamespace="http://nfse.abrasf.org.br/")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public output RecepcionarLoteRpsSincrono(input parameters) {
			object[] results = this.Invoke("RecepcionarLoteRpsSincrono", new object[] {
			parameters});
			return ((output)(results[0]));
		}
		
		/// <remarks/>
		public System.IAsyncResult BeginRecepcionarLoteRpsSincrono(input parameters, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("RecepcionarLoteRpsSincrono", new object[] {
			parameters}, callback, asyncState);
		}
		
		/// <remarks/>
		public output EndRecepcionarLoteRpsSincrono(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((output)(results[0]));
		}
	}
	
	/// <remarks/>
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(ConsultarNfseServicoPrestadoRequest))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(ConsultarNfseServicoTomadoRequest))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(ConsultarLoteRpsRequest))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(CancelarNfseRequest))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(SubstituirNfseRequest))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(RecepcionarLoteRpsSincronoRequest))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(GerarNfseRequest))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(ConsultarNfsePorRpsRequest))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(RecepcionarLoteRpsRequest))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(ConsultarNfsePorFaixaRequest))]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	[System.Serializable()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class input {
		
		/// <remarks/>
		public string nfseCabecMsg;
		
		/// <remarks/>
		public string nfseDadosMsg;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(RecepcionarLoteRpsSincronoResponse))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(ConsultarNfseServicoTomadoResponse))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(ConsultarLoteRpsResponse))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(CancelarNfseResponse))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(SubstituirNfseResponse))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(ConsultarNfseServicoPrestadoResponse))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(GerarNfseResponse))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(ConsultarNfsePorRpsResponse))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(RecepcionarLoteRpsResponse))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(ConsultarNfsePorFaixaResponse))]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	[System.Serializable()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class output {
		
		/// <remarks/>
		public string outputXML;
	}
	
	/// <remarks/>
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	[System.Serializable()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class ConsultarNfseServicoPrestadoResponse : output {
	}
	
	/// <remarks/>
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	[System.Serializable()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class ConsultarNfseServicoTomadoResponse : output {
	}
	
	/// <remarks/>
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	[System.Serializable()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class ConsultarLoteRpsResponse : output {
	}
	
	/// <remarks/>
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	[System.Serializable()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class CancelarNfseResponse : output {
	}
	
	/// <remarks/>
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	[System.Serializable()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class SubstituirNfseResponse : output {
	}
	
	/// <remarks/>
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	[System.Serializable()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class RecepcionarLoteRpsSincronoResponse : output {
	}
	
	/// <remarks/>
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	[System.Serializable()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class GerarNfseResponse : output {
	}
	
	/// <remarks/>
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	[System.Serializable()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class ConsultarNfsePorRpsResponse : output {
	}
	
	/// <remarks/>
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	[System.Serializable()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class RecepcionarLoteRpsResponse : output {
	}
	
	/// <remarks/>
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	[System.Serializable()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class ConsultarNfsePorFaixaResponse : output {
	}
	
	/// <remarks/>
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	[System.Serializable()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class ConsultarNfseServicoPrestadoRequest : input {
	}
	
	/// <remarks/>
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	[System.Serializable()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class ConsultarNfseServicoTomadoRequest : input {
	}
	
	/// <remarks/>
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	[System.Serializable()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class ConsultarLoteRpsRequest : input {
	}
	
	/// <remarks/>
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	[System.Serializable()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class CancelarNfseRequest : input {
	}
	
	/// <remarks/>
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	[System.Serializable()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class SubstituirNfseRequest : input {
	}
	
	/// <remarks/>
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	[System.Serializable()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class RecepcionarLoteRpsSincronoRequest : input {
	}
	
	/// <remarks/>
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	[System.Serializable()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class GerarNfseRequest : input {
	}
	
	/// <remarks/>
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	[System.Serializable()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class ConsultarNfsePorRpsRequest : input {
	}
	
	/// <remarks/>
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	[System.Serializable()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class RecepcionarLoteRpsRequest : input {
	}
	
	/// <remarks/>
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	[System.Serializable()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	public class ConsultarNfsePorFaixaRequest : input {
	}
}
