/*
 * Static shared state and helpers that the new-program dialog reads: run mode, user name, last
 * folder used, the working folder, and the module catalog from Moduli.xml beside the executable.
 */
using GemnisEngineClass;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Minotra.Software
{
	// Only the static members of the main window that the "New program" dialog uses.
	public static class frmMain
	{
		public enum Modalita
		{
			Normale,
			Demo
		}

		/// <summary>
		/// This is global and mutable, so code that switches to Demo must set it back, as the tests
		/// do in finally.
		/// </summary>
		public static Modalita ModeSetting = Modalita.Normale;

		public static string UserLogged = Environment.UserName;

		public static string UltimaDirectoryUtilizzata = string.Empty;

		public static string FileModuli => Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Moduli.xml");

		public static string GetDirectoryLavoro()
		{
			string directory = Directory.GetCurrentDirectory();
			// Adds a trailing separator when it is missing, so /tmp/w becomes /tmp/w/.
			// CreaNuovoProgramma joins the folder and the name with no separator.
			return directory.EndsWith(Path.DirectorySeparatorChar.ToString()) ? directory : directory + Path.DirectorySeparatorChar;
		}

		public static List<Modulo> GetListaModuli()
		{
			// Reads the file on every call. A missing file throws, as does a missing ConUSB, Tipo
			// or Posizione, or a Tipo that is not an exact BoardType name; other missing
			// attributes give null.
			return XDocument.Load(FileModuli).Root.Elements("Modulo").Select(m => new Modulo
			{
				IdModulo = (string)m.Attribute("IdModulo"),
				ConUSB = (bool)m.Attribute("ConUSB"),
				IdBackPlane = (string)m.Attribute("IdBackPlane"),
				NumeroIngressiTipoI = (string)m.Attribute("IngressiTipoI"),
				NumeroIngressiTipoJ = (string)m.Attribute("IngressiTipoJ"),
				NumeroIngressiTipoC = (string)m.Attribute("IngressiTipoC"),
				NumeroIngressiTipoF = (string)m.Attribute("IngressiTipoF"),
				NumeroSegnaliTest = (string)m.Attribute("SegnaliTest"),
				NumeroUsciteSicure = (string)m.Attribute("UsciteSicure"),
				NumeroUsciteNonSicure = (string)m.Attribute("UsciteNonSicure"),
				Schede = m.Elements("Scheda").Select(s => new Scheda
				{
					Tipo = (GemnisEngine.BoardType)Enum.Parse(typeof(GemnisEngine.BoardType), (string)s.Attribute("Tipo")),
					IdScheda = (string)s.Attribute("IdScheda"),
					Posizione = short.Parse((string)s.Attribute("Posizione"))
				}).ToList()
			}).ToList();
		}
	}
}
