/* Stand-in for the Windows INI-file functions of kernel32 that Settings.cs imports (README.md). */
