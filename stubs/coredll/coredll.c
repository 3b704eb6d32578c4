/* Stand-in for coredll.dll, the Windows CE system library of the device. Only
   CreateProcess, which the About dialog calls to start the device's browser: here
   it prints the program and the command line it was asked to start, and succeeds. */
#include <stdio.h>

int CreateProcess(const char *pName, const char *cmdLine, void *processAttr, void *threadAttr,
	int boolInheritHandles, int dwCreationFlags, void *lpEnvironment, void *lpCurrentDir,
	unsigned char *si, void *pi)
{
	printf("%s %s\n", pName, cmdLine);
	fflush(stdout);
	return 1;
}
