/*
 * Stand-in for TORRELIOReadEventLog.dll, the native library with which the ImpressionControl
 * service (086) reads the Windows print spooler's "document printed" events, and for ole32.dll's
 * CoTaskMemFree that frees its answer. The spooler here is a plain text log: the file named by the
 * environment variable TORRELIO_PRINT_EVENTS (default /var/spool/eforms/print-events.log) holds one
 * printed document a line: "<record id><TAB><yyyy-MM-ddTHH:mm:ss><TAB><document name>".
 * ReadPrintEvents returns, as an ANSI XML string, the events whose record id is above lastId:
 * <Events><Event><TimeCreated SystemTime="..."/><EventRecordID>n</EventRecordID><Document>name</Document></Event>...</Events>
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static void append(char **buf, size_t *len, size_t *cap, const char *text)
{
    size_t n = strlen(text);
    if (*len + n + 1 > *cap) {
        while (*len + n + 1 > *cap) *cap *= 2;
        *buf = realloc(*buf, *cap);
    }
    memcpy(*buf + *len, text, n + 1);
    *len += n;
}

static void append_escaped(char **buf, size_t *len, size_t *cap, const char *text)
{
    char one[2] = {0, 0};
    for (; *text; text++) {
        switch (*text) {
        case '&': append(buf, len, cap, "&amp;"); break;
        case '<': append(buf, len, cap, "&lt;"); break;
        case '>': append(buf, len, cap, "&gt;"); break;
        case '"': append(buf, len, cap, "&quot;"); break;
        default: one[0] = *text; append(buf, len, cap, one);
        }
    }
}

char *ReadPrintEvents(int *lastId, int *sizeReturn)
{
    size_t cap = 256, len = 0;
    char *buf = malloc(cap);
    buf[0] = 0;
    append(&buf, &len, &cap, "<Events>");

    const char *path = getenv("TORRELIO_PRINT_EVENTS");
    FILE *f = fopen(path && *path ? path : "/var/spool/eforms/print-events.log", "r");
    if (f) {
        char line[4096];
        while (fgets(line, sizeof line, f)) {
            line[strcspn(line, "\r\n")] = 0;
            char *time = strchr(line, '\t');
            if (!time) continue;
            *time++ = 0;
            char *doc = strchr(time, '\t');
            if (!doc) continue;
            *doc++ = 0;
            int id = atoi(line);
            if (id <= *lastId) continue;
            append(&buf, &len, &cap, "<Event><TimeCreated SystemTime=\"");
            append_escaped(&buf, &len, &cap, time);
            append(&buf, &len, &cap, "\"/><EventRecordID>");
            append(&buf, &len, &cap, line);
            append(&buf, &len, &cap, "</EventRecordID><Document>");
            append_escaped(&buf, &len, &cap, doc);
            append(&buf, &len, &cap, "</Document></Event>");
        }
        fclose(f);
    }
    append(&buf, &len, &cap, "</Events>");
    *sizeReturn = (int)len;
    return buf;
}

void CoTaskMemFree(void *ptr)
{
    free(ptr);
}
