/* Stand-in for Windows' user32.dll: only SendMessage, as MelbeRio calls it.
   WM_COPYDATA writes its cbData bytes into the window's named pipe /tmp/hwnd<hWnd>. */
#include <fcntl.h>
#include <stdio.h>
#include <unistd.h>

typedef struct
{
	void *dwData;
	int cbData;
	char *lpData;
} COPYDATASTRUCT;

long SendMessage(long hWnd, int msg, long wParam, COPYDATASTRUCT *cds)
{
	char name[64];
	snprintf(name, sizeof name, "/tmp/hwnd%ld", hWnd);
	if (msg != 0x4a || access(name, F_OK) != 0)
	{
		return 0;
	}
	int fd = open(name, O_WRONLY);
	long written = write(fd, cds->lpData, cds->cbData);
	close(fd);
	return written == cds->cbData;
}
