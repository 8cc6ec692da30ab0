/* Stand-in for the maker's CB_Progress.exe progress window. It draws nothing (no X): it opens a
 * window titled "CB_Progress" in the user32 stand-in, writes the texts it receives through
 * WM_COPYDATA to a log file, and ends on the registered "CB_Progress_Close" message.
 *
 * Command line: /GALRANIA 1 <MaxLines> <Location> <Top> <Left> <Bottom> <Right>. Only MaxLines
 * matters here: the log keeps the MaxLines most recent texts, oldest first, each followed by a
 * line "----", and is rewritten whole on every text. The placement numbers are read and unused.
 * Log file: $CB_PROGRESS_LOG, or /tmp/CB_Progress.log where that is not set. */
#include "../user32/user32.h"

#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static UINT     s_closeMessage;
static int      s_maxLines;
static char   **s_texts;
static int      s_count;

static const char *log_path(void)
{
    const char *path = getenv("CB_PROGRESS_LOG");

    return path && *path ? path : "/tmp/CB_Progress.log";
}

/* Writes the kept texts aside and renames the file over the log, so a reader never sees half. */
static void write_log(void)
{
    char    tmp[4096];
    FILE   *f;
    int     i;

    snprintf(tmp, sizeof tmp, "%s.tmp", log_path());
    f = fopen(tmp, "w");
    if (!f)
        return;
    for (i = 0; i < s_count; i++)
        fprintf(f, "%s\n----\n", s_texts[i]);
    if (0 == fclose(f))
        rename(tmp, log_path());
}

static void add_text(const char *data, size_t size)
{
    char   *text = malloc(size + 1);

    if (!text)
        return;
    memcpy(text, data, size);
    text[size] = 0;
    if (s_count == s_maxLines)
    {
        free(s_texts[0]);
        memmove(s_texts, s_texts + 1, (s_count - 1) * sizeof *s_texts);
        s_count--;
    }
    s_texts[s_count++] = text;
    write_log();
}

static LRESULT progress_proc(HWND hWnd, UINT uMsg, WPARAM wParam, LPARAM lParam)
{
    (void)wParam;
    if (WM_COPYDATA == uMsg)
    {
        const COPYDATASTRUCT *cds = (const COPYDATASTRUCT *)lParam;

        add_text(cds->lpData ? cds->lpData : "", cds->lpData ? cds->cbData : 0);
        return 1;
    }
    if (s_closeMessage == uMsg)
        StandinDestroyWindow(hWnd);
    return 0;
}

int main(int argc, char **argv)
{
    HWND    window;

    if (argc < 4 || 0 != strcmp(argv[1], "/GALRANIA"))
    {
        fprintf(stderr, "usage: CB_Progress.exe /GALRANIA 1 <MaxLines> <Location> <Top> <Left> <Bottom> <Right>\n");
        return 1;
    }
    s_maxLines = atoi(argv[3]);
    if (s_maxLines < 1)
        s_maxLines = 1;
    s_texts = calloc(s_maxLines, sizeof *s_texts);
    if (!s_texts)
        return 1;

    s_closeMessage = RegisterWindowMessage("CB_Progress_Close");
    write_log();
    window = StandinCreateWindow("CB_Progress", progress_proc);
    if (!window)
    {
        fprintf(stderr, "CB_Progress.exe: cannot open its window\n");
        return 1;
    }
    return 0 == StandinMessageLoop(window) ? 0 : 1;
}
