using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace proxy_hom_pelotas {
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Web.Services.WebServiceBindingAttribute(Name="INfsebinding", Namespace="http://nfse.abrasf.org.br")]
	public class INfseservice : System.Web.Services.Protocols.SoapHttpClientProtocol {
		
		public INfseservice() {
			this.Url = "http://wshomo.pelotas.rs.gov.br/wsnfse/NfseWSISAPI.dll/soap/INfse";
		}
		
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("http://nfse.abrasf.org.br/CancelarNfse", RequestNamespace="http://nfse.abrasf.org.br/", ResponseNamespace="http://nfse.abrasf.org.br/")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public output CancelarNfse(input parameters) {
			object[] results = this.Invoke("CancelarNfse", new object[] {
			parameters});
			return ((output)(results[0]));
		}
		
		public System.IAsyncResult BeginCancelarNfse(input parameters, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("CancelarNfse", new object[] {
			parameters}, callback, asyncState);
		}
		
		public output EndCancelarNfse(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((output)(results[0]));
		}
		
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("http://nfse.abrasf.org.br/ConsultarLoteRps", RequestNamespace="http://nfse.abrasf.org.br/", ResponseNamespace="http://nfse.abrasf.org.br/")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public output ConsultarLoteRps(input parameters) {
			object[] results = this.Invoke("ConsultarLoteRps", new object[] {
			parameters});
			return ((output)(results[0]));
		}
		
		public System.IAsyncResult BeginConsultarLoteRps(input parameters, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("ConsultarLoteRps", new object[] {
			parameters}, callback, asyncState);
		}
		
		public output EndConsultarLoteRps(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((output)(results[0]));
		}
		
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("http://nfse.abrasf.org.br/ConsultarNfseServicoPrestado", RequestNamespace="http://nfse.abrasf.org.br/", ResponseNamespace="http://nfse.abrasf.org.br/")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public output ConsultarNfseServicoPrestado(input parameters) {
			object[] results = this.Invoke("ConsultarNfseServicoPrestado", new object[] {
			parameters});
			return ((output)(results[0]));
		}
		
		public System.IAsyncResult BeginConsultarNfseServicoPrestado(input parameters, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("ConsultarNfseServicoPrestado", new object[] {
			parameters}, callback, asyncState);
		}
		
		public output EndConsultarNfseServicoPrestado(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((output)(results[0]));
		}
		
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("http://nfse.abrasf.org.br/ConsultarNfseServicoTomado", RequestNamespace="http://nfse.abrasf.org.br/", ResponseNamespace="http://nfse.abrasf.org.br/")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public output ConsultarNfseServicoTomado(input parameters) {
			object[] results = this.Invoke("ConsultarNfseServicoTomado", new object[] {
			parameters});
			return ((output)(results[0]));
		}
		
		public System.IAsyncResult BeginConsultarNfseServicoTomado(input parameters, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("ConsultarNfseServicoTomado", new object[] {
			parameters}, callback, asyncState);
		}
		
		public output EndConsultarNfseServicoTomado(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((output)(results[0]));
		}
		
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("http://nfse.abrasf.org.br/ConsultarNfsePorFaixa", RequestNamespace="http://nfse.abrasf.org.br/", ResponseNamespace="http://nfse.abrasf.org.br/")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public output ConsultarNfsePorFaixa(input parameters) {
			object[] results = this.Invoke("ConsultarNfsePorFaixa", new object[] {
			parameters});
			return ((output)(results[0]));
		}
		
		public System.IAsyncResult BeginConsultarNfsePorFaixa(input parameters, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("ConsultarNfsePorFaixa", new object[] {
			parameters}, callback, asyncState);
		}
		
		public output EndConsultarNfsePorFaixa(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((output)(results[0]));
		}
		
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("http://nfse.abrasf.org.br/ConsultarNfsePorRps", RequestNamespace="http://nfse.abrasf.org.br/", ResponseNamespace="http://nfse.abrasf.org.br/")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public output ConsultarNfsePorRps(input parameters) {
			object[] results = this.Invoke("ConsultarNfsePorRps", new object[] {
			parameters});
			return ((output)(results[0]));
		}
		
		public System.IAsyncResult BeginConsultarNfsePorRps(input parameters, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("ConsultarNfsePorRps", new object[] {
			parameters}, callback, asyncState);
		}
		
		public output EndConsultarNfsePorRps(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((output)(results[0]));
		}
		
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("http://nfse.abrasf.org.br/RecepcionarLoteRps", RequestNamespace="http://nfse.abrasf.org.br/", ResponseNamespace="http://nfse.abrasf.org.br/")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public output RecepcionarLoteRps(input parameters) {
			object[] results = this.Invoke("RecepcionarLoteRps", new object[] {
			parameters});
			return ((output)(results[0]));
		}
		
		public System.IAsyncResult BeginRecepcionarLoteRps(input parameters, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("RecepcionarLoteRps", new object[] {
			parameters}, callback, asyncState);
		}
		
		public output EndRecepcionarLoteRps(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((output)(results[0]));
		}
		
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("http://nfse.abrasf.org.br/GerarNfse", RequestNamespace="http://nfse.abrasf.org.br/", ResponseNamespace="http://nfse.abrasf.org.br/")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public output GerarNfse(input parameters) {
			object[] results = this.Invoke("GerarNfse", new object[] {
			parameters});
			return ((output)(results[0]));
		}
		
		public System.IAsyncResult BeginGerarNfse(input parameters, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("GerarNfse", new object[] {
			parameters}, callback, asyncState);
		}
		
		public output EndGerarNfse(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((output)(results[0]));
		}
		
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("http://nfse.abrasf.org.br/SubstituirNfse", RequestNamespace="http://nfse.abrasf.org.br/", ResponseNamespace="http://nfse.abrasf.org.br/")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public output SubstituirNfse(input parameters) {
			object[] results = this.Invoke("SubstituirNfse", new object[] {
			parameters});
			return ((output)(results[0]));
		}
		
		public System.IAsyncResult BeginSubstituirNfse(input parameters, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("SubstituirNfse", new object[] {
			parameters}, callback, asyncState);
		}
		
		public output EndSubstituirNfse(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((output)(results[0]));
		}
		
		[System.Web.Services.Protocols.SoapRpcMethodAttribute("http://nfse.abrasf.org.br/RecepcionarLoteRpsSincrono", RequestNamespace="http://nfse.abrasf.org.br/", ResponseNamespace="http://nfse.abrasf.org.br/")]
		[return: System.Xml.Serialization.SoapElementAttribute("return")]
		public output RecepcionarLoteRpsSincrono(input parameters) {
			object[] results = this.Invoke("RecepcionarLoteRpsSincrono", new object[] {
			parameters});
			return ((output)(results[0]));
		}
		
		public System.IAsyncResult BeginRecepcionarLoteRpsSincrono(input parameters, System.AsyncCallback callback, object asyncState) {
			return this.BeginInvoke("RecepcionarLoteRpsSincrono", new object[] {
			parameters}, callback, asyncState);
		}
		
		public output EndRecepcionarLoteRpsSincrono(System.IAsyncResult asyncResult) {
			object[] results = this.EndInvoke(asyncResult);
			return ((output)(results[0]));
		}
	}
	
	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(CancelarNfseRequest))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(ConsultarNfseServicoPrestadoRequest))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(ConsultarNfseServicoTomadoRequest))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(ConsultarLoteRpsRequest))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(SubstituirNfseRequest))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(RecepcionarLoteRpsSincronoRequest))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(GerarNfseRequest))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(ConsultarNfsePorRpsRequest))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(RecepcionarLoteRpsRequest))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(ConsultarNfsePorFaixaRequest))]
	public class input {
		
		public string nfseCabecMsg;
		
		public string nfseDadosMsg;
	}
	
	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(ConsultarNfseServicoPrestadoResponse))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(ConsultarNfseServicoTomadoResponse))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(ConsultarLoteRpsResponse))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(CancelarNfseResponse))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(SubstituirNfseResponse))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(RecepcionarLoteRpsSincronoResponse))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(GerarNfseResponse))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(ConsultarNfsePorRpsResponse))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(RecepcionarLoteRpsResponse))]
	[System.Xml.Serialization.SoapIncludeAttribute(typeof(ConsultarNfsePorFaixaResponse))]
	public class output {
		
		public string outputXML;
	}
	
	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	public class ConsultarNfseServicoPrestadoResponse : output {
	}
	
	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	public class ConsultarNfseServicoTomadoResponse : output {
	}
	
	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	public class ConsultarLoteRpsResponse : output {
	}
	
	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	public class CancelarNfseResponse : output {
	}
	
	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	public class SubstituirNfseResponse : output {
	}
	
	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	public class RecepcionarLoteRpsSincronoResponse : output {
	}
	
	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	public class GerarNfseResponse : output {
	}
	
	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	public class ConsultarNfsePorRpsResponse : output {
	}
	
	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	public class RecepcionarLoteRpsResponse : output {
	}
	
	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	public class ConsultarNfsePorFaixaResponse : output {
	}
	
	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	public class ConsultarNfseServicoPrestadoRequest : input {
	}
	
	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	public class ConsultarNfseServicoTomadoRequest : input {
	}
	
	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	public class ConsultarLoteRpsRequest : input {
	}
	
	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	public class CancelarNfseRequest : input {
	}
	
	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	public class SubstituirNfseRequest : input {
	}
	
	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	public class RecepcionarLoteRpsSincronoRequest : input {
	}
	
	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	public class GerarNfseRequest : input {
	}
	
	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	public class ConsultarNfsePorRpsRequest : input {
	}
	
	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	public class RecepcionarLoteRpsRequest : input {
	}
	
	[System.SerializableAttribute()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("SharpDevelop", "4.4.2.9749-39bf891c")]
	[System.Diagnostics.DebuggerStepThroughAttribute()]
	[System.ComponentModel.DesignerCategoryAttribute("code")]
	[System.Xml.Serialization.SoapTypeAttribute(Namespace="http://nfse.abrasf.org.br/")]
	public class ConsultarNfsePorFaixaRequest : input {
	}
}
