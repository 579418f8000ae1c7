/*
 * Compiles C# method source held as strings into an in-memory assembly and calls one of its
 * methods by reflection. AddMethodCode and AddRefrence fill the Methods and Refrence collections.
 * Invoke wraps every method string in one public class named ClassName inside Namespace, compiles
 * it against the referenced assemblies, creates an instance and calls the named method with the
 * given arguments. Each Invoke compiles again from the current collections, so changes made
 * between calls take effect on the next call.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Reflection;
using System.CodeDom.Compiler;
using Microsoft.CSharp;
using System.Web.UI;

namespace Depth.Web.Component
{
	public class MemoryCompiler: System.ComponentModel.Component
	{

		/// <summary> 
		/// 设计器支持所必需的变量。
		/// </summary>
		private System.ComponentModel.Container components = null;
		
		public MemoryCompiler(IContainer container)
		{
			//
			// 必需的设计器支持
			//
			container.Add(this);
			InitializeComponent();
		}
		public MemoryCompiler()
		{
			//
			// 必需的设计器支持
			//
			InitializeComponent();
		}
		/// <summary> 
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}

		//产生的新类的命名空间名
		private string Namespace_value="MemoryNamespace";
		public string Namespace
		{
			get
			{
				return Namespace_value;
			}
			set
			{
				Namespace_value = value;
			}
		}
	
		//产生的新类的名称
		private string ClassName_value="MemoryClass";
		public string ClassName
		{
			get
			{
				return ClassName_value;
			}
			set
			{
				ClassName_value = value;
			}
		}

		/// <summary>
		/// Each item's AssemblyName is handed unchanged to the compiler's ReferencedAssemblies, for
		/// example "System.dll".
		/// </summary>
		private RefItemCollection _refrence =new RefItemCollection();	

		/// <summary>
		/// Invoke执行类的具体方法。
		///  methodName 方法名称
		/// </summary>
		public  object Invoke(string methodName,object[] parameters)
		{
			// GetMethod below finds public static or instance methods by name. It throws
			// AmbiguousMatchException when several overloads share methodName. The instance comes
			// from the class's parameterless constructor.
			object returnObject = null;
			
			//使用CodeDomProvider来区分不同的编写语言(CSharpCodeProvider为C#版本的)
			ICodeCompiler compiler = new CSharpCodeProvider().CreateCompiler(); 

			System.CodeDom.Compiler.CompilerParameters cp=
				new System.CodeDom.Compiler.CompilerParameters();

			//加载默认的
			BuildRefrence(cp);

			//产生Dll，false则为exe
			cp.GenerateExecutable=false;
			// No output file is written; cr.CompiledAssembly then returns the loaded assembly.
			cp.GenerateInMemory=true;
			
			//通过字符串编译ICodeCompiler
			string allContent=GetAllCode();	
			CompilerResults cr =
				compiler.CompileAssemblyFromSource(cp, allContent);

			//检查是否编译成功:
			if(cr.Errors.HasErrors)
			{
				// Every compiler error text is appended on its own line to one exception message.
				StringBuilder sb = new StringBuilder("错误 编译异常: ");
				foreach(CompilerError err in cr.Errors)
				{
					sb.AppendFormat("{0}\n", err.ErrorText);
				}
				throw new Exception(sb.ToString());
			}	
			
			//返回编译好的程序集:
			Assembly assembly  =cr.CompiledAssembly;

			//首先需要创建产生的client类的一个实例对象:
			object instance = 
				assembly.CreateInstance(Namespace+"."+ClassName);
			
			//找出类中执行方法
			MethodInfo mi=instance.GetType().GetMethod(methodName);
			
			//调用方法，返回返回值
			returnObject =mi.Invoke(instance,parameters);

			// mi.Invoke returns null for a void method. Exceptions thrown inside the compiled
			// method arrive wrapped in TargetInvocationException.
			return returnObject;
		}

		/// <summary>
		/// 加载所需的程序集引用
		/// </summary>
		[DefaultValue(null)]
		[MergableProperty(false)]
		[PersistenceMode(PersistenceMode.InnerDefaultProperty)]
		[Category("Data")]
		public RefItemCollection Refrence
		{
			get
			{
				return _refrence;
			}
			set
			{
				_refrence=value;
			}
		}

		//需要产生类包含的静态方法集
		private MethodCollection Functions_value=new MethodCollection();
		public MethodCollection Methods   
		{
			get
			{
				return Functions_value;
			}
			set
			{
				Functions_value=value;
			}
		}
		
		private void BuildRefrence(CompilerParameters _CompilerParameters)
		{
			for(int i=0;i<Refrence.Count;i++)
			{
				_CompilerParameters.
					ReferencedAssemblies.Add(Refrence[i].AssemblyName);
			}
		}

		/// <summary>
		/// 在内存中构造代码。
		/// </summary>
		/// <returns>返回生成的代码</returns>
		private string GetAllCode()
		{
			// Pieces are appended with no separators, so each MethodCode must be a complete
			// member, such as "public int Add(int a,int b){return a+b;}". With the defaults, the
			// result is "namespace MemoryNamespace{public class MemoryClass{...}}".
			StringBuilder code=new StringBuilder();	
				
			//插入类结构
			code.Append("namespace "+Namespace);
			code.Append("{");
			code.Append("public class "+ClassName);
			code.Append("{");			
		
			// Methods are appended in collection order; a syntax error in any one of them fails
			// the whole compile.
			for(int i=0;i<Methods.Count;i++)
			{
				code.Append(Methods[i].MethodCode);
			}

			code.Append("}");
			code.Append("}");

			return code.ToString();
		}
		/// <summary>
		/// 添加引用字符串
		/// </summary>
		public void AddRefrence(string _AssemblyName)
		{
			RefItem ri = new RefItem();
			ri.AssemblyName = _AssemblyName;
			Refrence.Add(ri);
			
		}
		/// <summary>
		/// 添加方法代码字符串
		/// </summary>
		public void AddMethodCode(string _methodCode)
		{
			MethodItem methodItem = new MethodItem();
			methodItem.MethodCode = _methodCode;
			Methods.Add(methodItem);
		}
    }

	//方法代码项
	public class MethodItem
	{
		private string MethodCode_value;
		public string MethodCode
		{
			get
			{
				return MethodCode_value;
			}
			set
			{
				MethodCode_value = value;
			}
		}
	}

	//程序集引用项
	public class RefItem
	{
		private string _AssemblyName;
		public string AssemblyName
		{
			get
			{
				return _AssemblyName;
			}
			set
			{
				_AssemblyName = value;
			}
		}
	}
}
