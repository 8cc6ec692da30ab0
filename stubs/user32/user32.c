/* Stand-in for Windows' user32.dll (window registry, window text and SendMessage between
 * processes) for ExportProgress and the stand-in CB_Progress.exe; see user32.h. */
#define _GNU_SOURCE
#include "user32.h"

#include <dirent.h>
#include <errno.h>
#include <fcntl.h>
#include <signal.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/stat.h>
#include <sys/time.h>
#include <sys/un.h>
#include <unistd.h>

/* No top-level window handle is ever this number: those are (pid << 4) | 1..15. */
#define DESKTOP_WINDOW  ((uintptr_t)0x10010)
#define MAX_WINDOWS     15
#define MAX_ENTRY       1024

/* One message on a window's socket; cbData bytes of WM_COPYDATA data follow. The reply is
 * the LRESULT as 8 bytes. */
struct wire
{
    uint32_t    msg;
    uint32_t    cbData;
    uint64_t    wParam;
    uint64_t    lParam;
    uint64_t    dwData;
};

struct window
{
    uintptr_t   hwnd;
    int         fd;
    WNDPROC     proc;
};

static struct window s_windows[MAX_WINDOWS];

static const char *registry_dir(void)
{
    static char dir[64];

    if (!dir[0])
        snprintf(dir, sizeof dir, "/tmp/user32-standin-%u", (unsigned)getuid());
    mkdir(dir, 0700);
    return dir;
}

static void entry_path(char *buf, size_t size, uintptr_t hwnd, const char *suffix)
{
    snprintf(buf, size, "%s/%lu%s", registry_dir(), (unsigned long)hwnd, suffix);
}

/* A process that has ended but not yet been reaped (state Z) counts as gone. */
static int is_alive(int pid)
{
    char    path[64], stat[256], *p;
    ssize_t n;
    int     fd;

    if (pid <= 0 || (0 != kill(pid, 0) && EPERM != errno))
        return 0;
    snprintf(path, sizeof path, "/proc/%d/stat", pid);
    fd = open(path, O_RDONLY | O_CLOEXEC);
    if (fd < 0)
        return 1;
    n = read(fd, stat, sizeof stat - 1);
    close(fd);
    stat[n > 0 ? n : 0] = 0;
    p = strrchr(stat, ')');
    return !(p && ' ' == p[1] && 'Z' == p[2]);
}

/* Reads a window's entry: its process id and title (title may be NULL). 0 where none. */
static int read_entry(uintptr_t hwnd, int *pid, char *title, size_t size)
{
    char    path[128];
    char    buf[MAX_ENTRY];
    char   *nl;
    ssize_t n;
    int     fd;

    if (DESKTOP_WINDOW == hwnd || 0 == hwnd)
        return 0;
    entry_path(path, sizeof path, hwnd, "");
    fd = open(path, O_RDONLY | O_CLOEXEC);
    if (fd < 0)
        return 0;
    n = read(fd, buf, sizeof buf - 1);
    close(fd);
    if (n <= 0)
        return 0;
    buf[n] = 0;
    nl = strchr(buf, '\n');
    if (!nl)
        return 0;
    *nl = 0;
    *pid = atoi(buf);
    if (title)
        snprintf(title, size, "%s", nl + 1);
    return 1;
}

static void remove_entry(uintptr_t hwnd)
{
    char    path[128];

    entry_path(path, sizeof path, hwnd, "");
    unlink(path);
    entry_path(path, sizeof path, hwnd, ".sock");
    unlink(path);
}

/* The live top-level window that comes after `after` (0: the first); stale entries are removed. */
static uintptr_t next_window(uintptr_t after)
{
    DIR            *dir;
    struct dirent  *e;
    uintptr_t       best = 0;

    dir = opendir(registry_dir());
    if (!dir)
        return 0;
    while ((e = readdir(dir)) != NULL)
    {
        char       *end;
        uintptr_t   hwnd;
        int         pid;

        if (e->d_name[0] < '0' || e->d_name[0] > '9')
            continue;
        hwnd = strtoul(e->d_name, &end, 10);
        if (*end)
            continue;
        if (!read_entry(hwnd, &pid, NULL, 0))
            continue;
        if (!is_alive(pid))
        {
            remove_entry(hwnd);
            continue;
        }
        if (hwnd > after && (0 == best || hwnd < best))
            best = hwnd;
    }
    closedir(dir);
    return best;
}

static int write_all(int fd, const void *data, size_t size)
{
    const char *p = data;

    while (size)
    {
        ssize_t n = send(fd, p, size, MSG_NOSIGNAL);

        if (n < 0 && EINTR == errno)
            continue;
        if (n <= 0)
            return 0;
        p += n;
        size -= n;
    }
    return 1;
}

static int read_all(int fd, void *data, size_t size)
{
    char   *p = data;

    while (size)
    {
        ssize_t n = read(fd, p, size);

        if (n < 0 && EINTR == errno)
            continue;
        if (n <= 0)
            return 0;
        p += n;
        size -= n;
    }
    return 1;
}

/* Sends a message to the window's process and waits for its reply (timeout_ms < 0: no limit). */
static int deliver(uintptr_t hwnd, UINT msg, WPARAM wParam, LPARAM lParam, int timeout_ms, LRESULT *result)
{
    struct sockaddr_un  addr;
    struct wire         w;
    const void         *data = NULL;
    int64_t             reply;
    int                 fd, ok = 0;

    memset(&addr, 0, sizeof addr);
    addr.sun_family = AF_UNIX;
    entry_path(addr.sun_path, sizeof addr.sun_path, hwnd, ".sock");

    memset(&w, 0, sizeof w);
    w.msg = msg;
    w.wParam = wParam;
    w.lParam = (uint64_t)lParam;
    if (WM_COPYDATA == msg && lParam)
    {
        const COPYDATASTRUCT *cds = (const COPYDATASTRUCT *)lParam;

        w.dwData = cds->dwData;
        w.cbData = cds->cbData;
        data = cds->lpData;
    }

    fd = socket(AF_UNIX, SOCK_STREAM | SOCK_CLOEXEC, 0);
    if (fd < 0)
        return 0;
    if (timeout_ms >= 0)
    {
        struct timeval tv = { timeout_ms / 1000, (timeout_ms % 1000) * 1000 };

        setsockopt(fd, SOL_SOCKET, SO_RCVTIMEO, &tv, sizeof tv);
        setsockopt(fd, SOL_SOCKET, SO_SNDTIMEO, &tv, sizeof tv);
    }
    while (0 != connect(fd, (struct sockaddr *)&addr, sizeof addr))
    {
        if (EINTR != errno)
        {
            if (EISCONN == errno)
                break;
            close(fd);
            return 0;
        }
    }
    if (write_all(fd, &w, sizeof w)
        && (0 == w.cbData || write_all(fd, data, w.cbData))
        && read_all(fd, &reply, sizeof reply))
    {
        *result = (LRESULT)reply;
        ok = 1;
    }
    close(fd);
    return ok;
}

UINT RegisterWindowMessage(const char *lpString)
{
    uint32_t    hash = 2166136261u;     /* FNV-1a */
    const char *p;

    if (!lpString || !*lpString)
        return 0;
    for (p = lpString; *p; p++)
    {
        unsigned char c = (unsigned char)*p;

        if (c >= 'A' && c <= 'Z')
            c += 'a' - 'A';
        hash = (hash ^ c) * 16777619u;
    }
    return 0xC000 + hash % 0x4000;
}

HWND GetDesktopWindow(void)
{
    return (HWND)DESKTOP_WINDOW;
}

HWND GetWindow(HWND hWnd, UINT uCmd)
{
    uintptr_t   h = (uintptr_t)hWnd;

    if (GW_CHILD == uCmd && DESKTOP_WINDOW == h)
        return (HWND)next_window(0);
    if (GW_HWNDNEXT == uCmd && DESKTOP_WINDOW != h && 0 != h)
        return (HWND)next_window(h);
    return NULL;
}

uint32_t GetWindowThreadProcessId(HWND hWnd, int *lpdwProcessId)
{
    int pid;

    if (!read_entry((uintptr_t)hWnd, &pid, NULL, 0))
        pid = 0;
    if (lpdwProcessId)
        *lpdwProcessId = pid;
    return (uint32_t)pid;
}

LRESULT SendMessage(HWND hWnd, UINT uMsg, WPARAM wParam, LPARAM lParam)
{
    LRESULT result = 0;

    if (!deliver((uintptr_t)hWnd, uMsg, wParam, lParam, -1, &result))
        return 0;
    return result;
}

LRESULT SendMessageTimeout(HWND hWnd, UINT uMsg, WPARAM wParam, LPARAM lParam,
                           UINT fuFlags, UINT uTimeout, int *lpdwResult)
{
    LRESULT result = 0;

    (void)fuFlags;
    if (WM_GETTEXTLENGTH == uMsg || WM_GETTEXT == uMsg)
    {
        char    title[MAX_ENTRY];
        int     pid;
        size_t  len;

        if (!read_entry((uintptr_t)hWnd, &pid, title, sizeof title))
            return 0;
        len = strlen(title);
        if (WM_GETTEXT == uMsg)
        {
            /* wParam is the buffer's size in characters, the terminating zero included. */
            if (0 == wParam || !lParam)
                len = 0;
            else
            {
                if (len > wParam - 1)
                    len = wParam - 1;
                memcpy((char *)lParam, title, len);
                ((char *)lParam)[len] = 0;
            }
        }
        result = (LRESULT)len;
    }
    else if (!deliver((uintptr_t)hWnd, uMsg, wParam, lParam, (int)uTimeout, &result))
        return 0;
    if (lpdwResult)
        *lpdwResult = (int)result;
    return 1;
}

HWND StandinCreateWindow(const char *title, WNDPROC proc)
{
    struct sockaddr_un  addr;
    struct window      *w = NULL;
    char                path[128], tmp[128], text[MAX_ENTRY];
    int                 i, fd, len;

    for (i = 0; i < MAX_WINDOWS && !w; i++)
        if (0 == s_windows[i].hwnd)
            w = &s_windows[i];
    if (!w)
        return NULL;
    w->hwnd = ((uintptr_t)getpid() << 4) | (uintptr_t)(w - s_windows + 1);

    memset(&addr, 0, sizeof addr);
    addr.sun_family = AF_UNIX;
    entry_path(addr.sun_path, sizeof addr.sun_path, w->hwnd, ".sock");
    unlink(addr.sun_path);
    w->fd = socket(AF_UNIX, SOCK_STREAM | SOCK_CLOEXEC, 0);
    if (w->fd < 0 || 0 != bind(w->fd, (struct sockaddr *)&addr, sizeof addr) || 0 != listen(w->fd, 16))
        goto fail;

    /* The entry appears whole (written aside, then renamed) and only once the socket listens. */
    entry_path(path, sizeof path, w->hwnd, "");
    snprintf(tmp, sizeof tmp, "%s/.%lu.tmp", registry_dir(), (unsigned long)w->hwnd);
    len = snprintf(text, sizeof text, "%d\n%s", (int)getpid(), title ? title : "");
    fd = open(tmp, O_WRONLY | O_CREAT | O_TRUNC | O_CLOEXEC, 0600);
    if (fd < 0)
        goto fail;
    if (len != write(fd, text, len) || 0 != close(fd) || 0 != rename(tmp, path))
    {
        unlink(tmp);
        goto fail;
    }
    w->proc = proc;
    return (HWND)w->hwnd;

fail:
    if (w->fd >= 0)
        close(w->fd);
    unlink(addr.sun_path);
    w->hwnd = 0;
    return NULL;
}

static struct window *find_window(uintptr_t hwnd)
{
    int i;

    for (i = 0; i < MAX_WINDOWS; i++)
        if (hwnd && s_windows[i].hwnd == hwnd)
            return &s_windows[i];
    return NULL;
}

int StandinMessageLoop(HWND hWnd)
{
    uintptr_t       hwnd = (uintptr_t)hWnd;
    struct window  *w;

    while ((w = find_window(hwnd)) != NULL)
    {
        struct wire     m;
        COPYDATASTRUCT  cds;
        LPARAM          lParam;
        void           *data = NULL;
        int64_t         reply;
        int             fd;

        fd = accept4(w->fd, NULL, NULL, SOCK_CLOEXEC);
        if (fd < 0)
        {
            if (EINTR == errno || ECONNABORTED == errno)
                continue;
            return -1;
        }
        if (!read_all(fd, &m, sizeof m)
            || (m.cbData && (!(data = malloc(m.cbData)) || !read_all(fd, data, m.cbData))))
        {
            free(data);
            close(fd);
            continue;
        }
        lParam = (LPARAM)m.lParam;
        if (WM_COPYDATA == m.msg)
        {
            cds.dwData = (uintptr_t)m.dwData;
            cds.cbData = m.cbData;
            cds.lpData = data;
            lParam = (LPARAM)&cds;
        }
        reply = (int64_t)w->proc(hWnd, m.msg, (WPARAM)m.wParam, lParam);
        write_all(fd, &reply, sizeof reply);
        close(fd);
        free(data);
    }
    return 0;
}

void StandinDestroyWindow(HWND hWnd)
{
    struct window  *w = find_window((uintptr_t)hWnd);

    if (!w)
        return;
    remove_entry(w->hwnd);
    close(w->fd);
    w->hwnd = 0;
}
