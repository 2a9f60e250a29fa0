// Stand-in for the obfuscator's runtime (namespace ___codefort), which can't be had.
// bh.lc returns its argument unchanged: no string is decoded. bi.lk does nothing.
// Under that stand-in the binding of txtLocation names its two properties by the hidden strings as they stand,
// and Mono refuses a binding to a property that does not exist: so, as the resources are keyed by the strings
// as they stand, each of those two names gets a plain property that holds the value bound to it, and nothing more.
using Minotra.Software.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace ___codefort
{
	public static class bh
	{
		static bh()
		{
			ProprietaNominata.Aggiungi(typeof(TextBox), "kZGK");
			ProprietaNominata.Aggiungi(typeof(Settings), "sP\\^KVPQoMPXM^Ro^KW");
		}

		public static string lc(string s)
		{
			return s;
		}
	}

	public static class bi
	{
		public static void lk()
		{
		}
	}

	internal sealed class ProprietaNominata : PropertyDescriptor
	{
		private readonly Type tipo;

		private readonly Dictionary<object, object> valori = new Dictionary<object, object>();

		private ProprietaNominata(Type tipo, string nome) : base(nome, null)
		{
			this.tipo = tipo;
		}

		public static void Aggiungi(Type tipo, string nome)
		{
			TypeDescriptionProvider fornitore = TypeDescriptor.GetProvider(tipo);
			TypeDescriptor.AddProvider(new Fornitore(fornitore, new ProprietaNominata(tipo, nome)), tipo);
		}

		public override Type ComponentType => tipo;

		public override Type PropertyType => typeof(string);

		public override bool IsReadOnly => false;

		public override object GetValue(object component) => valori.TryGetValue(component, out object valore) ? valore : null;

		public override void SetValue(object component, object value) => valori[component] = value;

		public override bool CanResetValue(object component) => false;

		public override void ResetValue(object component)
		{
		}

		public override bool ShouldSerializeValue(object component) => false;

		private sealed class Fornitore : TypeDescriptionProvider
		{
			private readonly PropertyDescriptor proprieta;

			public Fornitore(TypeDescriptionProvider padre, PropertyDescriptor proprieta) : base(padre)
			{
				this.proprieta = proprieta;
			}

			public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance) => new Descrittore(base.GetTypeDescriptor(objectType, instance), proprieta);
		}

		private sealed class Descrittore : CustomTypeDescriptor
		{
			private readonly PropertyDescriptor proprieta;

			public Descrittore(ICustomTypeDescriptor padre, PropertyDescriptor proprieta) : base(padre)
			{
				this.proprieta = proprieta;
			}

			public override PropertyDescriptorCollection GetProperties() => GetProperties(null);

			public override PropertyDescriptorCollection GetProperties(Attribute[] attributes) => new PropertyDescriptorCollection(base.GetProperties(attributes).Cast<PropertyDescriptor>().Concat(new[] { proprieta }).ToArray());
		}
	}
}
