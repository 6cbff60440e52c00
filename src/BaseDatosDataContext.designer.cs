#pragma warning disable 1591

namespace WebPiloto
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="empresa")]
	public partial class BaseDatosDataContext : System.Data.Linq.DataContext
	{
		
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();

	

		#region Extensibility Method Definitions
		partial void OnCreated();
		#endregion

		public BaseDatosDataContext() : 
				base(global::System.Configuration.ConfigurationManager.ConnectionStrings["empresaConnectionString"].ConnectionString, mappingSource)
		{
			OnCreated();
		}

		public BaseDatosDataContext(string connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}

		public BaseDatosDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}

		public BaseDatosDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}

		public BaseDatosDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}

		public System.Data.Linq.Table<t_cobertura> t_cobertura
		{
			get
			{
				return this.GetTable<t_cobertura>();
			}
		}

		public System.Data.Linq.Table<t_planes_internet> t_planes_internet
		{
			get
			{
				return this.GetTable<t_planes_internet>();
			}
		}

		public System.Data.Linq.Table<t_tipo_plan> t_tipo_plan
		{
			get
			{
				return this.GetTable<t_tipo_plan>();
			}
		}

		public System.Data.Linq.Table<t_usuario> t_usuario
		{
			get
			{
				return this.GetTable<t_usuario>();
			}
		}

		public System.Data.Linq.Table<tb_imagen_maestro> tb_imagen_maestro
		{
			get
			{
				return this.GetTable<tb_imagen_maestro>();
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.t_cobertura")]
	public partial class t_cobertura : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _id_cobertura;
		
		private string _cobertura;
		
		private System.Nullable<int> _estado;

		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void Onid_coberturaChanging(int value);
		partial void Onid_coberturaChanged();
		partial void OncoberturaChanging(string value);
		partial void OncoberturaChanged();
		partial void OnestadoChanging(System.Nullable<int> value);
		partial void OnestadoChanged();
		#endregion

		public t_cobertura()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id_cobertura", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int id_cobertura
		{
			get
			{
				return this._id_cobertura;
			}
			set
			{
				if ((this._id_cobertura != value))
				{
					this.Onid_coberturaChanging(value);
					this.SendPropertyChanging();
					this._id_cobertura = value;
					this.SendPropertyChanged("id_cobertura");
					this.Onid_coberturaChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cobertura", DbType="VarChar(200)")]
		public string cobertura
		{
			get
			{
				return this._cobertura;
			}
			set
			{
				if ((this._cobertura != value))
				{
					this.OncoberturaChanging(value);
					this.SendPropertyChanging();
					this._cobertura = value;
					this.SendPropertyChanged("cobertura");
					this.OncoberturaChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_estado", DbType="Int")]
		public System.Nullable<int> estado
		{
			get
			{
				return this._estado;
			}
			set
			{
				if ((this._estado != value))
				{
					this.OnestadoChanging(value);
					this.SendPropertyChanging();
					this._estado = value;
					this.SendPropertyChanged("estado");
					this.OnestadoChanged();
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.t_planes_internet")]
	public partial class t_planes_internet : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _id_planes_internet;
		
		private string _plan_internet;
		
		private System.Nullable<decimal> _mensualidad;
		
		private string _velocidad;
		
		private string _capacidad;
		
		private System.Nullable<int> _tipo_plan;

		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void Onid_planes_internetChanging(int value);
		partial void Onid_planes_internetChanged();
		partial void Onplan_internetChanging(string value);
		partial void Onplan_internetChanged();
		partial void OnmensualidadChanging(System.Nullable<decimal> value);
		partial void OnmensualidadChanged();
		partial void OnvelocidadChanging(string value);
		partial void OnvelocidadChanged();
		partial void OncapacidadChanging(string value);
		partial void OncapacidadChanged();
		partial void Ontipo_planChanging(System.Nullable<int> value);
		partial void Ontipo_planChanged();
		#endregion

		public t_planes_internet()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id_planes_internet", DbType="Int NOT NULL", IsPrimaryKey=true)]
		public int id_planes_internet
		{
			get
			{
				return this._id_planes_internet;
			}
			set
			{
				if ((this._id_planes_internet != value))
				{
					this.Onid_planes_internetChanging(value);
					this.SendPropertyChanging();
					this._id_planes_internet = value;
					this.SendPropertyChanged("id_planes_internet");
					this.Onid_planes_internetChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_plan_internet", DbType="VarChar(200)")]
		public string plan_internet
		{
			get
			{
				return this._plan_internet;
			}
			set
			{
				if ((this._plan_internet != value))
				{
					this.Onplan_internetChanging(value);
					this.SendPropertyChanging();
					this._plan_internet = value;
					this.SendPropertyChanged("plan_internet");
					this.Onplan_internetChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_mensualidad", DbType="Decimal(18,2)")]
		public System.Nullable<decimal> mensualidad
		{
			get
			{
				return this._mensualidad;
			}
			set
			{
				if ((this._mensualidad != value))
				{
					this.OnmensualidadChanging(value);
					this.SendPropertyChanging();
					this._mensualidad = value;
					this.SendPropertyChanged("mensualidad");
					this.OnmensualidadChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_velocidad", DbType="VarChar(100)")]
		public string velocidad
		{
			get
			{
				return this._velocidad;
			}
			set
			{
				if ((this._velocidad != value))
				{
					this.OnvelocidadChanging(value);
					this.SendPropertyChanging();
					this._velocidad = value;
					this.SendPropertyChanged("velocidad");
					this.OnvelocidadChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_capacidad", DbType="VarChar(100)")]
		public string capacidad
		{
			get
			{
				return this._capacidad;
			}
			set
			{
				if ((this._capacidad != value))
				{
					this.OncapacidadChanging(value);
					this.SendPropertyChanging();
					this._capacidad = value;
					this.SendPropertyChanged("capacidad");
					this.OncapacidadChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tipo_plan", DbType="Int")]
		public System.Nullable<int> tipo_plan
		{
			get
			{
				return this._tipo_plan;
			}
			set
			{
				if ((this._tipo_plan != value))
				{
					this.Ontipo_planChanging(value);
					this.SendPropertyChanging();
					this._tipo_plan = value;
					this.SendPropertyChanged("tipo_plan");
					this.Ontipo_planChanged();
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.t_tipo_plan")]
	public partial class t_tipo_plan : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _id_tipo_plan;
		
		private string _tipo_plan;

		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void Onid_tipo_planChanging(decimal value);
		partial void Onid_tipo_planChanged();
		partial void Ontipo_planChanging(string value);
		partial void Ontipo_planChanged();
		#endregion

		public t_tipo_plan()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id_tipo_plan", DbType="Decimal(18,0) NOT NULL", IsPrimaryKey=true)]
		public decimal id_tipo_plan
		{
			get
			{
				return this._id_tipo_plan;
			}
			set
			{
				if ((this._id_tipo_plan != value))
				{
					this.Onid_tipo_planChanging(value);
					this.SendPropertyChanging();
					this._id_tipo_plan = value;
					this.SendPropertyChanged("id_tipo_plan");
					this.Onid_tipo_planChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_tipo_plan", DbType="VarChar(100)")]
		public string tipo_plan
		{
			get
			{
				return this._tipo_plan;
			}
			set
			{
				if ((this._tipo_plan != value))
				{
					this.Ontipo_planChanging(value);
					this.SendPropertyChanging();
					this._tipo_plan = value;
					this.SendPropertyChanged("tipo_plan");
					this.Ontipo_planChanged();
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.t_usuario")]
	public partial class t_usuario : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _idusuario;
		
		private string _email;
		
		private string _contraseña;
		
		private System.Nullable<System.DateTime> _fecha_registro;
		
		private System.Nullable<int> _HABILITADO;

		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void OnidusuarioChanging(int value);
		partial void OnidusuarioChanged();
		partial void OnemailChanging(string value);
		partial void OnemailChanged();
		partial void OncontraseñaChanging(string value);
		partial void OncontraseñaChanged();
		partial void Onfecha_registroChanging(System.Nullable<System.DateTime> value);
		partial void Onfecha_registroChanged();
		partial void OnHABILITADOChanging(System.Nullable<int> value);
		partial void OnHABILITADOChanged();
		#endregion

		public t_usuario()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_idusuario", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int idusuario
		{
			get
			{
				return this._idusuario;
			}
			set
			{
				if ((this._idusuario != value))
				{
					this.OnidusuarioChanging(value);
					this.SendPropertyChanging();
					this._idusuario = value;
					this.SendPropertyChanged("idusuario");
					this.OnidusuarioChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_email", DbType="VarChar(100)")]
		public string email
		{
			get
			{
				return this._email;
			}
			set
			{
				if ((this._email != value))
				{
					this.OnemailChanging(value);
					this.SendPropertyChanging();
					this._email = value;
					this.SendPropertyChanged("email");
					this.OnemailChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_contraseña", DbType="VarChar(500)")]
		public string contraseña
		{
			get
			{
				return this._contraseña;
			}
			set
			{
				if ((this._contraseña != value))
				{
					this.OncontraseñaChanging(value);
					this.SendPropertyChanging();
					this._contraseña = value;
					this.SendPropertyChanged("contraseña");
					this.OncontraseñaChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fecha_registro", DbType="DateTime")]
		public System.Nullable<System.DateTime> fecha_registro
		{
			get
			{
				return this._fecha_registro;
			}
			set
			{
				if ((this._fecha_registro != value))
				{
					this.Onfecha_registroChanging(value);
					this.SendPropertyChanging();
					this._fecha_registro = value;
					this.SendPropertyChanged("fecha_registro");
					this.Onfecha_registroChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HABILITADO", DbType="Int")]
		public System.Nullable<int> HABILITADO
		{
			get
			{
				return this._HABILITADO;
			}
			set
			{
				if ((this._HABILITADO != value))
				{
					this.OnHABILITADOChanging(value);
					this.SendPropertyChanging();
					this._HABILITADO = value;
					this.SendPropertyChanged("HABILITADO");
					this.OnHABILITADOChanged();
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.tb_imagen_maestro")]
	public partial class tb_imagen_maestro : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private decimal _idimagen_maestro;
		
		private string _nombre_imagen;
		
		private string _cabezera_foto;
		
		private System.Data.Linq.Binary _foto;
		
		private System.Nullable<System.DateTime> _fecha_registro;

		#region Extensibility Method Definitions
		partial void OnCreated();
		partial void Onidimagen_maestroChanging(decimal value);
		partial void Onidimagen_maestroChanged();
		partial void Onnombre_imagenChanging(string value);
		partial void Onnombre_imagenChanged();
		partial void Oncabezera_fotoChanging(string value);
		partial void Oncabezera_fotoChanged();
		partial void OnfotoChanging(System.Data.Linq.Binary value);
		partial void OnfotoChanged();
		partial void Onfecha_registroChanging(System.Nullable<System.DateTime> value);
		partial void Onfecha_registroChanged();
		#endregion

		public tb_imagen_maestro()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_idimagen_maestro", DbType="Decimal(18,0) NOT NULL", IsPrimaryKey=true)]
		public decimal idimagen_maestro
		{
			get
			{
				return this._idimagen_maestro;
			}
			set
			{
				if ((this._idimagen_maestro != value))
				{
					this.Onidimagen_maestroChanging(value);
					this.SendPropertyChanging();
					this._idimagen_maestro = value;
					this.SendPropertyChanged("idimagen_maestro");
					this.Onidimagen_maestroChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nombre_imagen", DbType="VarChar(200)")]
		public string nombre_imagen
		{
			get
			{
				return this._nombre_imagen;
			}
			set
			{
				if ((this._nombre_imagen != value))
				{
					this.Onnombre_imagenChanging(value);
					this.SendPropertyChanging();
					this._nombre_imagen = value;
					this.SendPropertyChanged("nombre_imagen");
					this.Onnombre_imagenChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_cabezera_foto", DbType="VarChar(500)")]
		public string cabezera_foto
		{
			get
			{
				return this._cabezera_foto;
			}
			set
			{
				if ((this._cabezera_foto != value))
				{
					this.Oncabezera_fotoChanging(value);
					this.SendPropertyChanging();
					this._cabezera_foto = value;
					this.SendPropertyChanged("cabezera_foto");
					this.Oncabezera_fotoChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_foto", DbType="Image", UpdateCheck=UpdateCheck.Never)]
		public System.Data.Linq.Binary foto
		{
			get
			{
				return this._foto;
			}
			set
			{
				if ((this._foto != value))
				{
					this.OnfotoChanging(value);
					this.SendPropertyChanging();
					this._foto = value;
					this.SendPropertyChanged("foto");
					this.OnfotoChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fecha_registro", DbType="Date")]
		public System.Nullable<System.DateTime> fecha_registro
		{
			get
			{
				return this._fecha_registro;
			}
			set
			{
				if ((this._fecha_registro != value))
				{
					this.Onfecha_registroChanging(value);
					this.SendPropertyChanging();
					this._fecha_registro = value;
					this.SendPropertyChanged("fecha_registro");
					this.Onfecha_registroChanged();
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
#pragma warning restore 1591
