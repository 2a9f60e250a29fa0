/*
 * Fixed texts for the dialogs' message boxes and titles. The tests compare the recorded box texts
 * against these constants, so editing one changes what the tests expect.
 */
namespace Minotra.Software.Messages
{
	public static class MessaggiComuni
	{
		/// <summary>
		/// {0} is filled in by string.Format.
		/// </summary>
		public const string TitoloErrore = "Error {0}";

		public const string TitoloProgramma = "Program";

		public const string TitoloErroreEngine = "Engine error";
	}

	public static class MessaggiNuovoProgramma
	{
		public const string ErroreCaricamentoModuli = "The list of modules can't be loaded.";

		public const string CartellaInesistente = "The folder does not exist.";

		public const string FileEsistenteSostituire = "The file exists already. Replace it?";

		public const string ErroreSceltaCartella = "The folder can't be chosen.";

		public const string RadiceModuli = "Modules";

		public const string SelezionareModulo = "Choose a module first.";
	}
}
