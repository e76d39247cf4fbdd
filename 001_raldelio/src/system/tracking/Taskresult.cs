using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using raldelio.data.objects;
using raldelio.data.@global;
namespace raldelio.system.tracking
{
	/// <summary>
	/// Represents the result of a task.
	/// </summary>
	[XmlType("TaskResult", Namespace="http://www.w3.org/2001/dkm.xsd")]
	[XmlRoot(ElementName="taskResult", IsNullable=false, Namespace="http://www.w3.org/2001/dkm.xsd")]
	public class TaskResult
	{
		/// <summary>
		/// Represents the task result kind.
		/// </summary>
		[XmlType("TaskResultKind", Namespace="http://www.w3.org/2001/dkm.xsd")]
		public enum TaskResultKind
		{
			/// <summary>
			/// The normal event.
			/// </summary>
			Event,

			/// <summary>
			/// The message event.
			/// </summary>
			Message,
			Information = Message,

			/// <summary>
			/// The error event.
			/// </summary>
			Error,
			Construction = Error,

			/// <summary>
			/// The warining event.
			/// </summary>
			Warning,

			/// <summary>
			/// The exception event.
			/// </summary>
			Exception,

			/// <summary>
			/// The checkpoint event.
			/// </summary>
			Checkpoint			
		}


		/// <summary>
		/// Represents the task result criticality.
		/// </summary>
		[XmlType("TaskResultCriticality", Namespace="http://www.w3.org/2001/dkm.xsd")]
		public enum TaskResultCriticality
		{	
			/// <summary>
			/// No criticality.
			/// </summary>
			None,

			/// <summary>
			/// Low criticality.
			/// </summary>
			Low,
			INFO = Low, Minor = Low, Warning = Low,

			/// <summary>
			/// Medium criticality.
			/// </summary>
			Medium,
			Error = Medium, ERROR = Medium, failure = Medium, mustBeSolved = Medium,

			/// <summary>
			/// High criticality.
			/// </summary>
			High,
			Critical = High, CRITICAL = High, CriticalError = High, Frozen = High,

			/// <summary>
			/// Very high criticality.
			/// </summary>
			VeryHigh,
			Fatal = VeryHigh, FATAL_ERROR = VeryHigh, FatalError = VeryHigh, CriticalBreak = VeryHigh, EMERGENCY = VeryHigh,
			Absolute = VeryHigh, Exceptional = VeryHigh, Blocking = VeryHigh
		}


		/// <summary>
		/// Represents a task result stack trace.
		/// </summary>
		[XmlType("TaskResultStackTrace", Namespace="http://www.w3.org/2001/dkm.xsd")]
		public struct TaskResultStackTrace
		{
			/// <summary>
			/// The full class name.
			/// </summary>
			[XmlElement("fullClassName")]
			public string FullClassName;

			/// <summary>
			/// The method name.
			/// </summary>
			[XmlElement("methodName")]
			public string MethodName;

			/// <summary>
			/// The method parameters.
			/// </summary>
			[XmlElement("methodParams")]
			public string MethodParams;

			/// <summary>
			/// The file path.
			/// </summary>
			[XmlElement("filePath")]
			public string FilePath;

			/// <summary>
			/// The line number.
			/// </summary>
			[XmlElement("lineNumber")]
			public string LineNumber;				
		}


		private TaskResultKind taskResultKind;
		private TaskResultCriticality taskResultCriticality;
		private string taskResultId = "";
		private string taskResultDate = "";
		private GlobalObjectAttribute taskResultTitle = new GlobalObjectAttribute();
		private GlobalObjectAttribute taskResultDescription = new GlobalObjectAttribute();
		private GlobalObjectAttribute taskResultLongDescription = new GlobalObjectAttribute();
		private BasicObjectDetail taskResultDetail = new BasicObjectDetail();
		private string taskResultResultCode = "";
		private string applicationModuleName = "";
		private List<TaskResultStackTrace> taskResultStackTraces = new List<TaskResultStackTrace>();		


		/// <summary>
		/// The task result default constructor.
		/// </summary>
		public TaskResult()
		{
			this.taskResultId = BaseObject.NewGuid();
			this.taskResultDate = DateTime.Now.ToString("yyyyMMdd HH:mm:ss.fff");
		}


		/// <summary>
		/// The task result new alternative constructor.
		/// </summary>
		public TaskResult(string aID, TaskResultKind aKind, TaskResultCriticality aCriticality, Exception aException, string aApplicationModuleName, string aResultCode)
		{
			this.taskResultId = aID;
			this.taskResultKind = aKind;			
			this.taskResultCriticality = aCriticality;
			this.taskResultDate = DateTime.Now.ToString("yyyyMMdd HH:mm:ss.fff");
			this.applicationModuleName = aApplicationModuleName;
			if( aResultCode != null )
			{
				this.taskResultResultCode = aResultCode;
			}

			if( aException != null )
			{
				/* convert the exception stack trace
				 * to a list of regular stack trace objects */
				string wStackTrace = aException.StackTrace;
				this.taskResultStackTraces = this.ConvertStackTrace(wStackTrace);
				

				/* overwrite the task result attributes with the 
				 * content of the exception */
				this.taskResultTitle.SetValue(aException.Message);
				this.taskResultDescription = new GlobalObjectAttribute(aException.ToString());
				this.taskResultLongDescription = new GlobalObjectAttribute(aException.ToString());
			}
		}


		/// <summary>
		/// The task result id attribute.
		/// </summary>
		[XmlAttribute("id")]
		public string Id
		{
			get
			{
				return this.taskResultId;
			}
			set
			{
				this.taskResultId = value;
			}
		}


		/// <summary>
		/// The task result date element.
		/// </summary>
		[XmlElement("date")]
		public string Date
		{
			get
			{
				return this.taskResultDate;
			}
			set
			{
				this.taskResultDate = value;
			}
		}


		/// <summary>
		/// The task result title element.
		/// </summary>
		[XmlElement("title")]
		public GlobalObjectAttribute Title
		{
			get
			{
				return this.taskResultTitle;
			}
			set
			{
				this.taskResultTitle = value;
			}
		}


		/// <summary>
		/// The task result description element.
		/// </summary>
		[XmlElement("description")]
		public GlobalObjectAttribute Description
		{
			get
			{
				return this.taskResultDescription;
			}
			set
			{
				this.taskResultDescription = value;
			}
		}


		/// <summary>
		/// The task result long description element.
		/// </summary>
		[XmlElement("longDescription")]
		public GlobalObjectAttribute LongDescription
		{
			get
			{
				return this.taskResultLongDescription;
			}
			set
			{
				this.taskResultLongDescription = value;
			}
		}


		/// <summary>
		/// The task result detail element.
		/// </summary>
		[XmlElement("detail")]
		public BasicObjectDetail Detail
		{
			get
			{
				return this.taskResultDetail;
			}
			set
			{
				this.taskResultDetail = value;
			}
		}


		/// <summary>
		/// The task result kind attribute.
		/// </summary>
		[XmlAttribute("kind")]
		public TaskResultKind Kind
		{
			get
			{
				return this.taskResultKind;
			}
			set
			{
				this.taskResultKind = value;
			}
		}


		/// <summary>
		/// The task result criticality element.
		/// </summary>
		[XmlElement("criticality")]
		public TaskResultCriticality Criticality
		{
			get
			{
				return this.taskResultCriticality;
			}
			set
			{
				this.taskResultCriticality = value;
			}
		}


		/// <summary>
		/// The task result result code element.
		/// </summary>
		[XmlElement("resultCode")]
		public string ResultCode
		{
			get
			{
				return this.taskResultResultCode;
			}
			set
			{
				this.taskResultResultCode = value;
			}
		}


		/// <summary>
		/// The application module name.
		/// </summary>
		[XmlElement("applicationModuleName")]
		public string ApplicationModuleName 
		{ 
			get
			{
				return this.applicationModuleName;
			}
			set
			{
				this.applicationModuleName = value;
			}
 
 		}


		/// <summary>
		/// The task result stack traces collection.
		/// </summary>
		[XmlArrayItem("stack.trace")]
		[XmlArray("stack.traces")]		
		public List<TaskResultStackTrace> StackTraces
		{
			get
			{
				return this.taskResultStackTraces;
			}
			set
			{
				this.taskResultStackTraces = value;
			}
		}
		
	

		/// <summary>
		/// Converts a string content of a stack trace
		/// into a collection of stack trace objects.
		/// </summary>
		private List<TaskResultStackTrace> ConvertStackTrace(string aStackTrace)
		{
			List<TaskResultStackTrace> wStackTracesList = new List<TaskResultStackTrace>();
			if( aStackTrace == null )
			{
				return wStackTracesList;
			}
			string[] wLines = aStackTrace.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
			foreach( string wLine in wLines )
			{
				TaskResultStackTrace wLevel = new TaskResultStackTrace();
								
				string wRest = wLine.Trim();
				string wNamespaceClass = "";

				/* trim at "at " */
				if( wRest.IndexOf(" ") > -1 )

				{
					wRest = wRest.Substring(wRest.IndexOf(" ")+" ".Length);

				}

				/* get the full class name and method name.
				 * and trim them */
				if( wRest.IndexOf("(") > -1 )
				{
					wNamespaceClass = wRest.Substring(0, wRest.IndexOf("(")).Trim();

				}
								
				/* separete the full class name and the method name */
				if( wNamespaceClass.LastIndexOf(".") > -1 )
				{
					wLevel.FullClassName = wNamespaceClass.Substring(0, wNamespaceClass.LastIndexOf("."));
					wLevel.MethodName = wNamespaceClass.Substring(wNamespaceClass.LastIndexOf(".")+".".Length);
				}

				/* trim it at the '(' */
				if( wRest.IndexOf("(") > -1 )
				{
					wRest = wRest.Substring(wRest.IndexOf("(")+"(".Length);

				}

				/* trim it at ')'.
				 * this way we obtain the method parameters */
				if( wRest.IndexOf(")") > -1 )
				{
					wLevel.MethodParams = wRest.Substring(0, wRest.IndexOf(")")).Trim();
					wRest = wRest.Substring(wRest.IndexOf(")")+")".Length);

				}
				
				/* trim it at " " space.
				 * part 1 of removal of 'in'
				 * from the the 'in' file.name.file.extension
				 */
				if( wRest.IndexOf(" ") > -1 )
				{
					wRest = wRest.Substring(wRest.IndexOf(" ")+" ".Length);

				}

				/* trim it at " " space.
				 * part 2 of removal of 'in'
				 * from the the 'in' file.name.file.extension
				 */
				if( wRest.IndexOf(" ") > -1 )
				{
					wRest = wRest.Substring(wRest.IndexOf(" ")+" ".Length);

				}

				/* extract the file path.
				 * It is a piece of text between the  ':'.
				 * Remove it!
				 */
				if( wRest.LastIndexOf(":") > -1 )
				{
					wLevel.FilePath = wRest.Substring(0, wRest.LastIndexOf(":"));
				}

				/* trim it at " " space.
				 * part 3 of removal of 'in'
				 * from the the 'in' file.name.file.extension
				 */
				if( wRest.IndexOf(" ") > -1 )
				{
					wLevel.LineNumber = wRest.Substring(wRest.IndexOf(" ")+" ".Length);
				}

				wStackTracesList.Add(wLevel);
			}


			return wStackTracesList;
		}



		/// <summary>
		/// Gets the task result node part for its descriptor object.
		/// eg.:
		/// 	<ns:taskResult id="" date="" kind="" criticality="" resultCode="" />
		/// </summary>
		public string GetTextNode(string aNodeName, string aIndent)
		{
			string wTaskResultNode = "";
			string wTaskResultNodeName = "";
			
			switch( this.taskResultKind )
			{
				case TaskResultKind.Message:
				{
					wTaskResultNodeName  = aNodeName + ":messages:message";
					break;
				}
				case TaskResultKind.Error:
				{
					wTaskResultNodeName = aNodeName + ":errors:error";
					break;
				}
				case TaskResultKind.Warning:
				{
					wTaskResultNodeName = aNodeName + ":warnings:warning";
					break;
				}
				case TaskResultKind.Exception:
				{
					wTaskResultNodeName = aNodeName + ":exceptions:exception";
					break;
				}
				case TaskResultKind.Checkpoint:
				{
					wTaskResultNodeName = aNodeName + ":checkpoints:checkpoint";   
					break;
				}
				default:
				{
					wTaskResultNodeName = aNodeName + ":events:event";
					break;
				}
			}


			wTaskResultNode += aIndent + wTaskResultNodeName + "\n";
			
			if( this.taskResultId != "" )
			{
				wTaskResultNode += "\t" + aIndent + wTaskResultNodeName + ":id=\"" + this.taskResultId + "\"\n";
			}
			
			if( this.taskResultDate != "" )
			{
				wTaskResultNode += "\t" + aIndent + wTaskResultNodeName + ":date=\"" + this.taskResultDate + "\"\n";
			}

			if( this.taskResultTitle != null || this.taskResultDescription != null || this.taskResultLongDescription != null || this.taskResultDetail.Attributes.Count > 0 )
			{
				if( this.taskResultTitle != null )
				{
					wTaskResultNode += "\t"
										+ this.taskResultTitle.GetTextNode(wTaskResultNodeName + ":properties:title", "\t" + aIndent );
				}
			
				if( this.taskResultDescription != null )
				{
					wTaskResultNode += "\t"
										+ this.taskResultDescription.GetTextNode(wTaskResultNodeName + ":properties:description", "\t" + aIndent );
				}
			
				if( this.taskResultLongDescription != null )
				{
					wTaskResultNode += "\t"
										+ this.taskResultLongDescription.GetTextNode(wTaskResultNodeName + ":properties:longDescription", "\t" + aIndent );
				}		

				if( this.taskResultDetail.Attributes.Count > 0 )
				{
					wTaskResultNode += this.taskResultDetail.GetTextNode(wTaskResultNodeName + ":properties:detail", "\t" + aIndent );
				}

			}

			if( this.applicationModuleName != "" )
			{
				wTaskResultNode += "\t" + aIndent + wTaskResultNodeName + ":applicationModuleName=\"" + this.applicationModuleName + "\"\n";
			}

			wTaskResultNode += "\t" + aIndent + wTaskResultNodeName + ":kind=\"" + this.taskResultKind.ToString() + "\"\n";
			if( this.taskResultCriticality != TaskResultCriticality.None )
			{
				wTaskResultNode += "\t" + aIndent + wTaskResultNodeName + ":criticality=\"" + this.taskResultCriticality + "\"\n";
			}

			if( this.taskResultResultCode != "" )
			{
				wTaskResultNode += "\t" + aIndent + wTaskResultNodeName + ":resultCode=\"" + this.taskResultResultCode + "\"\n";
			}

			foreach( TaskResultStackTrace wLevel in this.taskResultStackTraces )
			{
				wTaskResultNode += "\t" + aIndent + wTaskResultNodeName + ":stack.traces:stack.trace\n";

				if( wLevel.FullClassName != null && wLevel.FullClassName != "")
				{
					wTaskResultNode += aIndent + "\t\t" + wTaskResultNodeName + ":stack.traces:stack.trace:fullClassName=\"" + wLevel.FullClassName + "\"\n";

				}


				if( wLevel.MethodName != null && wLevel.MethodName != "")
				{
					wTaskResultNode += aIndent + "\t\t" + wTaskResultNodeName + ":stack.traces:stack.trace:methodName=\"" + wLevel.MethodName + "\"\n";

				}


				if( wLevel.MethodParams != null && wLevel.MethodParams != "")
				{
					wTaskResultNode += aIndent + "\t\t" + wTaskResultNodeName + ":stack.traces:stack.trace:methodParams=\"" + wLevel.MethodParams + "\"\n";

				}

				if( wLevel.FilePath != null && wLevel.FilePath != "")
				{
					wTaskResultNode += aIndent + "\t\t" + wTaskResultNodeName + ":stack.traces:stack.trace:filePath=\"" + wLevel.FilePath + "\"\n";

				}


				if( wLevel.LineNumber != null && wLevel.LineNumber != "")
				{
					wTaskResultNode += aIndent + "\t\t" + wTaskResultNodeName + ":stack.traces:stack.trace:lineNumber=\"" + wLevel.LineNumber + "\"\n";
				}
			}
			

			return wTaskResultNode;
		}
	}
}
