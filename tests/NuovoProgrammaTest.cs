/*
 * Tests the new-program dialog through the Dialogo helper, plus the engine calls it depends on.
 * Each dialog test runs in its own empty working folder, and checks the message boxes it records
 * and the files written there.
 */
using ___codefort;
using GemnisEngineClass;
using Minotra.Software;
using Minotra.Software.Controls;
using Minotra.Software.Messages;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;
using Posizione = GemnisEngineClass.GemnisEngine.PublicClassHW.PublicClassBoardPosition;

namespace Tests
{
	public class NuovoProgrammaTest
	{
		/// <summary>
		/// Built the same way as the engine builds the extension, so expected paths match the
		/// written files.
		/// </summary>
		private static readonly string Estensione = bh.lc("\u0011OEETZ");

		[Fact]
		public void ApreIlDialogoConIlCatalogo()
		{
			Dialogo d = new Dialogo();
			d.Esegui(() =>
			{
				TreeNode radice = d.Campo<TreeView>("twModuli").Nodes.Cast<TreeNode>().Single();
				Assert.Equal(MessaggiNuovoProgramma.RadiceModuli, radice.Text);
				Assert.Equal(new[] { "NP-100", "NP-110U", "NP-200", "NP-210U" }, radice.Nodes.Cast<TreeNode>().Select(n => n.Text));
				Assert.False(d.Campo<Button>("btnOk").Enabled);
				Assert.Equal(d.Cartella + Path.DirectorySeparatorChar, d.Campo<TextBox>("txtLocation").Text);
			});
		}

		[Fact]
		public void CatalogoIlleggibile()
		{
			// Moving the catalog away makes loading fail. The finally block puts it back because
			// the other tests read it; the assembly runs tests one at a time.
			File.Move(frmMain.FileModuli, frmMain.FileModuli + ".via");
			try
			{
				Dialogo d = new Dialogo();
				d.Esegui(() => Assert.Empty(d.Campo<TreeView>("twModuli").Nodes));
				Assert.Equal(new[] { MessaggiNuovoProgramma.ErroreCaricamentoModuli }, d.Messaggi);
				// The failure is logged, and the last log line names the catalog file.
				Assert.Contains("Moduli.xml", File.ReadLines(Logger.FileLog).Last());
			}
			finally
			{
				File.Move(frmMain.FileModuli + ".via", frmMain.FileModuli);
			}
		}

		[Fact]
		public void AnteprimaDiOgniModulo()
		{
			Dictionary<string, string[]> conteggi = new Dictionary<string, string[]>
			{
				["NP-100"] = new[] { "8", "0", "0", "0", "2", "2", "2" },
				["NP-110U"] = new[] { "16", "4", "0", "0", "4", "2", "4" },
				["NP-200"] = new[] { "8", "0", "2", "0", "2", "6", "2" },
				["NP-210U"] = new[] { "24", "4", "2", "2", "6", "6", "4" }
			};
			Dialogo d = new Dialogo();
			d.Esegui(() =>
			{
				foreach (Modulo m in conteggi.Keys.Select(id => frmMain.GetListaModuli().Single(x => x.IdModulo == id)))
				{
					// Selecting each module with an empty name must fill the preview and raise no
					// message box, as checked after the loop.
					d.Crea("", m.IdModulo);
					Assert.Equal(conteggi[m.IdModulo], new[] { "IngressiTipoI", "IngressiTipoJ", "IngressiTipoC", "IngressiTipoF", "SegnaliTest", "UsciteSicure", "UsciteNonSic" }.Select(c => d.Campo<TextBox>("txtNum" + c).Text));
					Assert.Equal(m.IdModulo.EndsWith("U"), d.Campo<PictureBox>("imageUSB").Visible);
					GemnisEngine.PublicClassHW hw = d.Campo<ModuleBuilder>("moduleBuilder1").ModuleStruct;
					Assert.Equal(m.IdModulo, hw.ModuleCode);
					// Expects nine slots for positions -4 to 4. Each slot holds the catalog's
					// board where one is listed, else Empty within 1 to IdBackPlane and NotPresent
					// outside. With IdBackPlane 2 and only a Main at 0, that gives four
					// NotPresent, Main, Empty, Empty, NotPresent, NotPresent.
					Assert.Equal(Enumerable.Range(-4, 9).Select(p => m.Schede.SingleOrDefault(s => s.Posizione == p)?.Tipo
						?? (p > 0 && p <= int.Parse(m.IdBackPlane) ? GemnisEngine.BoardType.Empty : GemnisEngine.BoardType.NotPresent)), hw.Boards.Select(b => b.BoardType));
				}
			});
			Assert.Empty(d.Messaggi);
		}

		[Fact]
		public void CreateModuleRifiuta()
		{
			GemnisEngine engine = new GemnisEngine();
			foreach (Posizione scheda in new[]
			{
				new Posizione { BoardType = GemnisEngine.BoardType.Input, IDBoard = 1, Position = -2 },
				new Posizione { BoardType = GemnisEngine.BoardType.Output, IDBoard = 11, Position = 2 }
			})
			{
				// With backplane 1, the first entry fails because id 1 is only a Main board, and
				// the second because position 2 is past the backplane. Each message names the
				// position.
				GemnisEngine.ClassBoolCommentato esito = engine.HW.CreateModule(1, false, new List<Posizione> { scheda });
				Assert.False(esito.Ok);
				Assert.Contains(scheda.Position.ToString(), esito.Commento);
			}
			// Failures return before Boards is assigned, so it stays empty.
			Assert.Empty(engine.HW.Boards);
		}

		[Fact]
		public void Scegli()
		{
			Dialogo d = new Dialogo();
			d.Esegui(() => d.Campo<Button>("btnScegli").PerformClick());
			// The helper answers the folder browser with OK. The expected text is the working
			// folder plus what bh.lc returns for its argument.
			Assert.Equal(frmMain.GetDirectoryLavoro() + bh.lc("c"), d.Campo<TextBox>("txtLocation").Text);
		}

		[Fact]
		public void CreaIlProgramma()
		{
			Dialogo d = new Dialogo();
			Assert.Equal(DialogResult.OK, d.Esegui(() => d.Crea("impianto", "NP-200")));
			Assert.Equal(Path.Combine(d.Cartella, "impianto" + Estensione), d.Form.NomeFile);
			Assert.Equal(frmMain.GetDirectoryLavoro(), frmMain.UltimaDirectoryUtilizzata);
			XElement programma = XDocument.Load(d.Form.NomeFile).Root;
			Assert.Equal("impianto", (string)programma.Attribute("Nome"));
			Assert.False((bool)programma.Attribute("Demo"));
			// Boards come out in catalog order, with the attributes Tipo, IdScheda and Posizione
			// joined by spaces.
			Assert.Equal(new[] { "Main 1 0", "Output 11 1" }, programma.Element("Modulo").Elements().Select(s => string.Join(" ", s.Attributes().Select(a => a.Value))));
		}

		[Fact]
		public void ControlliPrimaDiCreare()
		{
			Dialogo d = new Dialogo();
			string esistente = Path.Combine(d.Cartella, "vecchio" + Estensione);
			File.WriteAllText(esistente, "vecchio");
			// The six clicks raise four boxes in the order checked below. The replace question is
			// answered No, so the old file keeps its text and no file is added. The dialog is only
			// closed, so it ends with Cancel.
			Assert.Equal(DialogResult.Cancel, d.Esegui(() =>
			{
				d.Crea(" ");
				d.Crea("nuovo");
				d.Crea("vecchio", "NP-100");
				d.Crea("a/b");
				d.Campo<TextBox>("txtLocation").Text = Path.Combine(d.Cartella, "manca/");
				d.Crea("nuovo");
			}, DialogResult.No));
			Assert.Equal(new[] { MessaggiNuovoProgramma.SelezionareModulo, MessaggiNuovoProgramma.FileEsistenteSostituire, "\"a/b\" can't be a file name.", MessaggiNuovoProgramma.CartellaInesistente }, d.Messaggi);
			Assert.Equal("vecchio", File.ReadAllText(esistente));
			Assert.Equal(new[] { esistente }, Directory.GetFiles(d.Cartella));
		}

		[Fact]
		public void InDemoSostituisceSenzaChiedere()
		{
			Dialogo d = new Dialogo();
			File.WriteAllText(Path.Combine(d.Cartella, "demo" + Estensione), "vecchio");
			// Demo mode is global, so it is restored in finally whatever the outcome.
			frmMain.ModeSetting = frmMain.Modalita.Demo;
			try
			{
				Assert.Equal(DialogResult.OK, d.Esegui(() => d.Crea("demo", "NP-110U")));
			}
			finally
			{
				frmMain.ModeSetting = frmMain.Modalita.Normale;
			}
			Assert.Empty(d.Messaggi);
			// The existing file is replaced without a question, and the new file records Demo as
			// true.
			Assert.True((bool)XDocument.Load(d.Form.NomeFile).Root.Attribute("Demo"));
		}

		[Fact]
		public void CreaNuovoProgrammaFallisce()
		{
			Modulo modulo = frmMain.GetListaModuli()[0];
			// One folder does not exist and one exists but takes no new files. Both must end with
			// CompileResult false and a non-empty message.
			foreach (string location in new[] { "/manca/", "/proc/" })
			{
				GemnisEngine.PublicClassSW.ResultCompile esito = GemnisEngine.PublicClassSW.CreaNuovoProgramma("x", location, modulo, "u", false);
				Assert.False(esito.CompileResult);
				Assert.NotEmpty(esito.Messages.Single(m => !m.Ok).Commento);
			}
		}

		[Fact]
		public void Annulla()
		{
			Dialogo d = new Dialogo();
			Assert.Equal(DialogResult.Cancel, d.Esegui(() =>
			{
				d.Campo<TextBox>("txtNomeProgetto").Text = "annullato";
				d.Campo<Button>("btnCancel").PerformClick();
			}));
			Assert.Empty(d.Form.NomeFile);
			Assert.Empty(Directory.GetFiles(d.Cartella));
		}
	}
}
