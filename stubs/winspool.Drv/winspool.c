/*
 * Stand-in for winspool.drv, the Windows print spooler API that ePrint (023 WinSpool) sends raw
 * PCL jobs through. Each printer is a folder: TORRELIO_SPOOL_DIR (default /var/spool/eforms/printers)
 * /<printer>/<document name> receives the job's bytes. When a document ends, the spooler logs a
 * "document printed" event in the log that stubs/TORRELIOReadEventLog reads for the ImpressionControl
 * service (086): TORRELIO_PRINT_EVENTS (default /var/spool/eforms/print-events.log), one line
 * "<record id><TAB><yyyy-MM-ddTHH:mm:ss><TAB><document name>".
 */
#include <errno.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/file.h>
#include <sys/stat.h>
#include <time.h>

typedef struct { uint16_t *pDocName; uint16_t *pOutputFile; uint16_t *pDataType; } DOCINFOW;
typedef struct { char name[512]; char doc[1024]; FILE *job; } Printer;

static void to_utf8(const uint16_t *s, char *out, size_t max)
{
    size_t n = 0;
    for (; s && *s && n + 4 < max; s++) {
        uint32_t c = *s;
        if (c < 0x80) out[n++] = (char)c;
        else if (c < 0x800) { out[n++] = 0xC0 | (c >> 6); out[n++] = 0x80 | (c & 0x3F); }
        else { out[n++] = 0xE0 | (c >> 12); out[n++] = 0x80 | ((c >> 6) & 0x3F); out[n++] = 0x80 | (c & 0x3F); }
    }
    out[n] = 0;
}

static void make_dirs(char *path)
{
    for (char *p = path + 1; *p; p++) {
        if (*p == '/') { *p = 0; mkdir(path, 0777); *p = '/'; }
    }
    mkdir(path, 0777);
}

static const char *env_or(const char *name, const char *fallback)
{
    const char *v = getenv(name);
    return v && *v ? v : fallback;
}

int OpenPrinterW(const uint16_t *name, void **handle, int defaults)
{
    Printer *p = calloc(1, sizeof(Printer));
    to_utf8(name, p->name, sizeof p->name);
    for (char *c = p->name; *c; c++) if (*c == '/') *c = '_';
    *handle = p;
    return 1;
}

int StartDocPrinterW(void *handle, int level, DOCINFOW *info)
{
    Printer *p = handle;
    char dir[2048], path[4096];
    to_utf8(info ? info->pDocName : NULL, p->doc, sizeof p->doc);
    if (!p->doc[0]) strcpy(p->doc, "document");
    for (char *c = p->doc; *c; c++) if (*c == '/' || *c == '\\') *c = '_';
    snprintf(dir, sizeof dir, "%s/%s", env_or("TORRELIO_SPOOL_DIR", "/var/spool/eforms/printers"), p->name);
    make_dirs(dir);
    snprintf(path, sizeof path, "%s/%s", dir, p->doc);
    p->job = fopen(path, "wb");
    return p->job != NULL;
}

int StartPagePrinter(void *handle) { return 1; }

int EndPagePrinter(void *handle) { return 1; }

int WritePrinter(void *handle, const void *bytes, int count, int *written)
{
    Printer *p = handle;
    if (!p->job) return 0;
    *written = (int)fwrite(bytes, 1, (size_t)count, p->job);
    return *written == count;
}

int EndDocPrinter(void *handle)
{
    Printer *p = handle;
    if (!p->job) return 0;
    fclose(p->job);
    p->job = NULL;

    char log[2048];
    snprintf(log, sizeof log, "%s", env_or("TORRELIO_PRINT_EVENTS", "/var/spool/eforms/print-events.log"));
    char *slash = strrchr(log, '/');
    if (slash && slash != log) { *slash = 0; make_dirs(log); *slash = '/'; }
    FILE *f = fopen(log, "a+");
    if (!f) return 0;
    flock(fileno(f), LOCK_EX);
    int id = 1;
    char line[4096];
    rewind(f);
    while (fgets(line, sizeof line, f)) id++;
    char stamp[32];
    time_t now = time(NULL);
    strftime(stamp, sizeof stamp, "%Y-%m-%dT%H:%M:%S", localtime(&now));
    fseek(f, 0, SEEK_END);
    fprintf(f, "%d\t%s\t%s\n", id, stamp, p->doc);
    fflush(f);
    flock(fileno(f), LOCK_UN);
    fclose(f);
    return 1;
}

int ClosePrinter(void *handle)
{
    Printer *p = handle;
    if (p && p->job) fclose(p->job);
    free(p);
    return 1;
}
