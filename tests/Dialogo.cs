using Minotra.Software;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	// Opens the dialog as the start does, in a new empty working folder, and works it from inside its modal loop.
	internal sealed class Dialogo
	{
		public readonly frmNewProgram Form = new frmNewProgram();

		public readonly List<string> Messaggi = new List<string>();

		public readonly string Cartella = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;

		public Dialogo()
		{
			Directory.SetCurrentDirectory(Cartella);
		}

		public T Campo<T>(string nome) => (T)typeof(frmNewProgram).GetField(nome, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Form);

		// Runs passi once the dialog shows. Mono fires no timer while its own Tick runs, so a second timer answers
		// what opens meanwhile: a message box, recorded, with risposta; the folder browser with OK.
		public DialogResult Esegui(Action passi, DialogResult risposta = DialogResult.OK)
		{
			Exception errore = null;
			Timer lavoro = new Timer { Interval = 50 }, risponditore = new Timer { Interval = 50 };
			void Prova(Action azione)
			{
				try
				{
					azione();
				}
				catch (Exception ex)
				{
					errore = errore ?? ex;
					Form.DialogResult = DialogResult.Abort;
				}
			}
			lavoro.Tick += (s, e) => Prova(() =>
			{
				lavoro.Stop();
				passi();
				Form.Close();
			});
			risponditore.Tick += (s, e) => Prova(() =>
			{
				foreach (Form altra in Application.OpenForms.Cast<Form>().Where(f => f != Form && f.Visible).ToList())
				{
					FieldInfo testo = altra.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
					if (testo != null)
					{
						Messaggi.Add((string)testo.GetValue(altra));
					}
					altra.DialogResult = testo == null ? DialogResult.OK : risposta;
				}
			});
			Form.Shown += (s, e) => lavoro.Start();
			risponditore.Start();
			DialogResult risultato = Form.ShowDialog();
			risponditore.Stop();
			return errore == null ? risultato : throw new Exception("Inside the dialog", errore);
		}

		public void Crea(string nome, string idModulo = null)
		{
			TreeView albero = Campo<TreeView>("twModuli");
			albero.SelectedNode = albero.Nodes[0].Nodes.Cast<TreeNode>().SingleOrDefault(n => n.Text == idModulo) ?? albero.SelectedNode;
			Campo<TextBox>("txtNomeProgetto").Text = nome;
			Campo<Button>("btnOk").PerformClick();
		}
	}
}
