/*
 * Stand-in for the Windows 7 user32.dll, shell32.dll, uxtheme.dll and dwmapi.dll entry points
 * that src/NativeMethods.cs imports. Built into libuser32.so (copied as libshell32.so,
 * libuxtheme.so, libdwmapi.so) so Mono finds them next to the program. It answers as a
 * Windows 7 without Aero would: no desktop composition, scroll bars hidden, a non-zero
 * system menu handle, messages answered 0 and no shell icons.
 */

#include <stdint.h>

#define STATE_SYSTEM_INVISIBLE 0x8000

typedef struct
{
	int left;
	int top;
	int right;
	int bottom;
} RECT;

typedef struct
{
	int cbSize;
	RECT rcScrollBar;
	int dxyLineButton;
	int xyThumbTop;
	int xyThumbBottom;
	int reserved;
	int rgstate[6];
} SCROLLBARINFO;

/* user32 */

intptr_t SendMessageW(void *hwnd, int msg, intptr_t wParam, intptr_t lParam)
{
	return 0;
}

void *GetSystemMenu(void *hwnd, int revert)
{
	return (void *)1;
}

int AppendMenuW(void *menu, unsigned flags, uintptr_t idNewItem, const void *newItem)
{
	return 1;
}

int InsertMenuW(void *menu, unsigned position, unsigned flags, uintptr_t idNewItem, const void *newItem)
{
	return 1;
}

int RemoveMenu(void *menu, unsigned position, unsigned flags)
{
	return 1;
}

int SetMenuItemBitmaps(void *menu, unsigned position, unsigned flags, void *unchecked, void *checked)
{
	return 1;
}

int GetScrollBarInfo(void *hwnd, int idObject, SCROLLBARINFO *psbi)
{
	if (psbi != 0)
	{
		psbi->rgstate[0] = STATE_SYSTEM_INVISIBLE;
	}

	return 1;
}

int RegisterHotKey(void *hwnd, int id, unsigned modifiers, unsigned vk)
{
	return 1;
}

int UnregisterHotKey(void *hwnd, int id)
{
	return 1;
}

int SetForegroundWindow(void *hwnd)
{
	return 1;
}

int ReleaseCapture(void)
{
	return 1;
}

void *SetCapture(void *hwnd)
{
	return 0;
}

int DestroyIcon(void *icon)
{
	return 1;
}

/* shell32 */

uintptr_t SHGetFileInfoW(const void *path, unsigned attributes, void *psfi, unsigned cbFileInfo, unsigned flags)
{
	return 0;
}

unsigned ExtractIconExW(const void *file, int index, void **large, void **small, unsigned icons)
{
	return 0;
}

/* uxtheme */

int SetWindowTheme(void *hwnd, const void *subAppName, const void *subIdList)
{
	return 0;
}

/* dwmapi */

int DwmIsCompositionEnabled(int *enabled)
{
	if (enabled != 0)
	{
		*enabled = 0;
	}

	return 0;
}

int DwmExtendFrameIntoClientArea(void *hwnd, void *margins)
{
	return 0;
}
