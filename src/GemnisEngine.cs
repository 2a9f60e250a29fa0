/*
 * Covers the hardware and software sides of the engine. Modulo and Scheda carry a catalog module
 * and its boards. PublicClassHW checks a list of board positions against the engine's table of
 * known boards and, if every entry passes, keeps them sorted by position. PublicClassSW writes a
 * new program file as XML from a Modulo. Both report failures as ClassBoolCommentato messages
 * instead of throwing.
 */
using ___codefort;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace GemnisEngineClass
{
	public sealed class Modulo
	{
		public string IdModulo { get; set; }

		public bool ConUSB { get; set; }

		public string NumeroIngressiTipoI { get; set; }

		public string NumeroIngressiTipoJ { get; set; }

		public string NumeroIngressiTipoC { get; set; }

		public string NumeroIngressiTipoF { get; set; }

		public string NumeroSegnaliTest { get; set; }

		public string NumeroUsciteSicure { get; set; }

		public string NumeroUsciteNonSicure { get; set; }

		public string IdBackPlane { get; set; }

		public List<Scheda> Schede { get; set; } = new List<Scheda>();
	}

	public sealed class Scheda
	{
		public GemnisEngine.BoardType Tipo { get; set; }

		public string IdScheda { get; set; }

		public short Posizione { get; set; }
	}

	public sealed class GemnisEngine
	{
		public enum BoardType
		{
			Empty,
			NotPresent,
			Main,
			Input,
			Output
		}

		public sealed class Board
		{
			public byte IDBoard { get; set; }

			public BoardType BoardType { get; set; }
		}

		public sealed class ClassBoolCommentato
		{
			public bool Ok { get; set; }

			public string Commento { get; set; } = string.Empty;
		}

		/// <summary>
		/// Table of allowed (id, type) pairs. CreateModule accepts a board only when both values
		/// match one row, so id 1 is valid as Main but not as Input.
		/// </summary>
		public List<Board> BoardsList { get; } = new List<Board>
		{
			new Board { IDBoard = 0, BoardType = BoardType.Empty },
			new Board { IDBoard = 255, BoardType = BoardType.NotPresent },
			new Board { IDBoard = 1, BoardType = BoardType.Main },
			new Board { IDBoard = 2, BoardType = BoardType.Main },
			new Board { IDBoard = 10, BoardType = BoardType.Input },
			new Board { IDBoard = 11, BoardType = BoardType.Output }
		};

		public PublicClassHW HW { get; }

		public GemnisEngine()
		{
			HW = new PublicClassHW(this);
		}

		public sealed class PublicClassHW
		{
			private readonly GemnisEngine engine;

			public PublicClassHW(GemnisEngine engine)
			{
				this.engine = engine;
			}

			public sealed class PublicClassBoardPosition
			{
				public BoardType BoardType { get; set; }

				public byte IDBoard { get; set; }

				public short Position { get; set; }
			}

			public string ModuleCode { get; set; } = string.Empty;

			public List<PublicClassBoardPosition> Boards { get; private set; } = new List<PublicClassBoardPosition>();

			/// <summary>
			/// Checks each entry in order and returns at the first failure with Ok false and a
			/// message, leaving Boards unchanged. Positions at or below zero pass. On success
			/// Boards becomes a copy sorted by Position, and an empty list succeeds and clears
			/// Boards.
			/// </summary>
			public ClassBoolCommentato CreateModule(byte backplane, bool usb, List<PublicClassBoardPosition> boards)
			{
				foreach (PublicClassBoardPosition board in boards)
				{
					if (!engine.BoardsList.Any(b => b.IDBoard == board.IDBoard && b.BoardType == board.BoardType))
					{
						return new ClassBoolCommentato { Commento = string.Format("Position {0}: there is no {1} board with id {2}.", board.Position, board.BoardType, board.IDBoard) };
					}
					// With backplane 1, an Output board at position 2 is rejected, but a
					// NotPresent entry at 2 is accepted.
					if (board.Position > backplane && board.BoardType != BoardType.NotPresent)
					{
						return new ClassBoolCommentato { Commento = string.Format("Position {0} is beyond the backplane's {1} slots.", board.Position, backplane) };
					}
				}
				Boards = boards.OrderBy(b => b.Position).ToList();
				return new ClassBoolCommentato { Ok = true };
			}
		}

		public static class PublicClassSW
		{
			public sealed class ResultCompile
			{
				public bool CompileResult { get; set; }

				public List<ClassBoolCommentato> Messages { get; } = new List<ClassBoolCommentato>();
			}

			/// <summary>
			/// Checks the folder, then the name, then writes the file. Any failure sets errore and
			/// skips the later steps, and exactly one message is added, with Ok true and empty text
			/// on success.
			/// </summary>
			public static ResultCompile CreaNuovoProgramma(string nome, string location, Modulo modulo, string user, bool demo)
			{
				ResultCompile result = new ResultCompile();
				string errore = null;
				if (!Directory.Exists(location))
				{
					errore = string.Format("The folder {0} does not exist.", location);
				}
				else if (nome.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
				{
					errore = string.Format("\"{0}\" can't be a file name.", nome);
				}
				else
				{
					try
					{
						// The path is location followed directly by the name and by what bh.lc
						// returns, with no separator added, so location must end in one. Boards
						// are written in list order.
						new XDocument(new XElement("Programma", new XAttribute("Nome", nome), new XAttribute("Utente", user ?? string.Empty), new XAttribute("Demo", demo),
							new XElement("Modulo", new XAttribute("IdModulo", modulo.IdModulo), new XAttribute("IdBackPlane", modulo.IdBackPlane), new XAttribute("ConUSB", modulo.ConUSB),
								modulo.Schede.Select(s => new XElement("Scheda", new XAttribute("Tipo", s.Tipo), new XAttribute("IdScheda", s.IdScheda), new XAttribute("Posizione", s.Posizione))))))
							.Save(location + nome + bh.lc("\u0011OEETZ"));
					}
					catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
					{
						// Only I/O and access errors become a message; any other exception reaches
						// the caller.
						errore = string.Format("The program file can't be written: {0}", ex.Message);
					}
				}
				result.CompileResult = errore == null;
				result.Messages.Add(new ClassBoolCommentato { Ok = errore == null, Commento = errore ?? string.Empty });
				return result;
			}
		}
	}
}
