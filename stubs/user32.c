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
	int fd = msg == 0x4a ? open(name, O_WRONLY) : -1;
	if (fd < 0)
	{
		return 0;
	}
	long written = write(fd, cds->lpData, cds->cbData);
	close(fd);
	return written == cds->cbData;
}
