/*
 * Stand-in for BytePDFtoPCL.dll, the native helper with which ePrint (023 BytePdfToPcl) runs
 * Ghostscript to turn a PDF into printer language: ExecuteProcess runs "<processPath> <command>"
 * (the command writes the result to standard output, -sOutputFile=-) and returns what it printed,
 * with its size; FreeMomory frees that buffer.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static char *to_utf8(const uint16_t *s)
{
    size_t len = 0;
    while (s && s[len]) len++;
    char *out = malloc(len * 3 + 1), *o = out;
    for (size_t i = 0; i < len; i++) {
        uint32_t c = s[i];
        if (c < 0x80) *o++ = (char)c;
        else if (c < 0x800) { *o++ = 0xC0 | (c >> 6); *o++ = 0x80 | (c & 0x3F); }
        else { *o++ = 0xE0 | (c >> 12); *o++ = 0x80 | ((c >> 6) & 0x3F); *o++ = 0x80 | (c & 0x3F); }
    }
    *o = 0;
    return out;
}

void *ExecuteProcess(const uint16_t *processPath, const uint16_t *command, int *sizeBuffer)
{
    char *path = to_utf8(processPath), *args = to_utf8(command);
    char *line = malloc(strlen(path) + strlen(args) + 8);
    sprintf(line, "\"%s\" %s", path, args);
    free(path);
    free(args);

    size_t cap = 65536, len = 0;
    char *buf = malloc(cap);
    FILE *p = popen(line, "r");
    free(line);
    if (p) {
        size_t n;
        while ((n = fread(buf + len, 1, cap - len, p)) > 0) {
            len += n;
            if (len == cap) buf = realloc(buf, cap *= 2);
        }
        pclose(p);
    }
    *sizeBuffer = (int)len;
    return buf;
}

int FreeMomory(void *buffer)
{
    free(buffer);
    return 1;
}
