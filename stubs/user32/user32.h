/* Stand-in for Windows' user32.dll: the few window functions that GALRANIA.Common.ExportProgress
 * calls, plus a small API of its own with which the stand-in CB_Progress.exe opens its window.
 *
 * Windows are entries in a folder, /tmp/user32-standin-<uid>/: a file named after the window's
 * handle holds the owning process id and the title, and a Unix socket beside it,
 * <handle>.sock, takes the messages sent to that window. Entries whose process is gone are
 * removed when the windows are enumerated. */
#ifndef USER32_STANDIN_H
#define USER32_STANDIN_H

#include <stdint.h>

typedef void           *HWND;
typedef unsigned int    UINT;
typedef uintptr_t       WPARAM;
typedef intptr_t        LPARAM;
typedef intptr_t        LRESULT;

typedef LRESULT (*WNDPROC)(HWND hWnd, UINT uMsg, WPARAM wParam, LPARAM lParam);

#define WM_GETTEXT          0x000D
#define WM_GETTEXTLENGTH    0x000E
#define WM_COPYDATA         0x004A

#define GW_HWNDNEXT         2
#define GW_CHILD            5

/* lParam of WM_COPYDATA: the receiver gets its own copy of lpData's cbData bytes. */
typedef struct
{
    uintptr_t   dwData;
    uint32_t    cbData;
    void       *lpData;
} COPYDATASTRUCT;

/* --- user32 functions (ANSI: strings are UTF-8 char*, as Mono marshals them) --- */

/* 0xC000 + a stable hash of the name (case-insensitive), so every process gets the same number. */
UINT        RegisterWindowMessage(const char *lpString);
HWND        GetDesktopWindow(void);
/* GW_CHILD of the desktop: the first top-level window; GW_HWNDNEXT: the one after hWnd. */
HWND        GetWindow(HWND hWnd, UINT uCmd);
/* Returns the thread id (the process id here) and stores the process id; 0 for no such window. */
uint32_t    GetWindowThreadProcessId(HWND hWnd, int *lpdwProcessId);
/* Waits until the window's process has handled the message and returns its result; 0 where
 * the window is gone. WM_COPYDATA's data is carried across; other lParams go as plain numbers. */
LRESULT     SendMessage(HWND hWnd, UINT uMsg, WPARAM wParam, LPARAM lParam);
/* WM_GETTEXTLENGTH / WM_GETTEXT are answered from the window's entry; other messages are sent
 * as by SendMessage, giving up after uTimeout ms. Non-zero on success. The result is stored as
 * 32 bits, as the caller's "out int" holds. */
LRESULT     SendMessageTimeout(HWND hWnd, UINT uMsg, WPARAM wParam, LPARAM lParam,
                               UINT fuFlags, UINT uTimeout, int *lpdwResult);

/* --- the stand-in's own API, for the process that owns a window --- */

/* Registers a top-level window with that title; proc handles the messages sent to it. */
HWND        StandinCreateWindow(const char *title, WNDPROC proc);
/* Handles the messages sent to hWnd until the window is destroyed (also from within proc). */
int         StandinMessageLoop(HWND hWnd);
/* Removes the window; a message being handled still gets its reply. */
void        StandinDestroyWindow(HWND hWnd);

#endif
