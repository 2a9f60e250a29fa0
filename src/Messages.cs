namespace Minotra.Software.Messages
{
	public static class x0
	{
		public const string r1 = "Error {0}";

		public const string r2 = "Program";

		public const string r4 = "Engine error";
	}

	public static class frmNewProgram_x89
	{
		public const string r3 = "The list of modules can't be loaded.";

		public const string r5 = "The folder does not exist.";

		public const string r6 = "The file exists already. Replace it?";

		public const string r8 = "The folder can't be chosen.";

		public const string r9 = "Modules";

		public const string r10 = "Choose a module first.";
	}
}
