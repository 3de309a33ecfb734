/* Stand-in for the Windows API kernel32 GetPrivateProfileString / WritePrivateProfileString,
 * as GFunc.SIIniFile declares them (strings come in as UTF-8 from Mono).
 * Reads and writes "[section]" / "key=value" files: names match without regard to case, blanks
 * around keys and values are dropped, the default comes back when the file or key is missing;
 * a write creates the file and the section as needed, replaces an existing key and keeps every
 * other line. Only the forms the callers use (section, key and value all given) are covered. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
#include <stdint.h>

static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s)) s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = 0;
    return s;
}

/* whole file as NUL-terminated text, or NULL when it can't be read */
static char *slurp(const char *path, long *len)
{
    FILE *f = fopen(path, "rb");
    char *buf;
    if (!f) return NULL;
    fseek(f, 0, SEEK_END);
    *len = ftell(f);
    rewind(f);
    buf = malloc(*len + 1);
    *len = (long)fread(buf, 1, *len, f);
    buf[*len] = 0;
    fclose(f);
    return buf;
}

/* 1 when the line is "[section]" (blanks allowed); copies the name to out */
static int section_of(const char *line, char *out, size_t n)
{
    char tmp[1024], *t, *e;
    snprintf(tmp, sizeof tmp, "%s", line);
    t = trim(tmp);
    if (*t != '[' || !(e = strchr(t, ']'))) return 0;
    *e = 0;
    snprintf(out, n, "%s", trim(t + 1));
    return 1;
}

/* 1 when the line is "key=value" for the given key; points *val at the value's start */
static int key_of(const char *line, const char *key, const char **val)
{
    const char *eq = strchr(line, '=');
    const char *s = line, *e;
    if (!eq || *line == ';') return 0;
    while (isspace((unsigned char)*s)) s++;
    e = eq;
    while (e > s && isspace((unsigned char)e[-1])) e--;
    if ((size_t)(e - s) != strlen(key) || strncasecmp(s, key, e - s) != 0) return 0;
    *val = eq + 1;
    return 1;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *path)
{
    long len;
    char *buf = path ? slurp(path, &len) : NULL, *line, *save = NULL, cur[1024];
    const char *found = NULL, *val;
    char valbuf[4096];
    int in = 0, n;

    if (buf)
        for (line = strtok_r(buf, "\r\n", &save); line; line = strtok_r(NULL, "\r\n", &save)) {
            if (section_of(line, cur, sizeof cur)) { in = strcasecmp(cur, section) == 0; continue; }
            if (in && key_of(line, key, &val)) {
                snprintf(valbuf, sizeof valbuf, "%s", val);
                found = trim(valbuf);
                break;
            }
        }
    if (!found) {
        snprintf(valbuf, sizeof valbuf, "%s", def ? def : "");
        found = trim(valbuf);
    }
    n = size > 0 ? snprintf(ret, size, "%s", found) : 0;
    if (n >= size) n = size - 1;
    free(buf);
    return n < 0 ? 0 : n;
}

int64_t WritePrivateProfileString(const char *section, const char *key, const char *value,
                                  const char *path)
{
    long len = 0;
    char *buf = slurp(path, &len), *p, cur[1024], line[4096];
    const char *val;
    char *at = NULL, *skip = NULL;  /* where the new line goes; the old line it replaces */
    int in = 0, seen = 0;
    FILE *f;

    if (!buf) { buf = calloc(1, 1); len = 0; }
    for (p = buf; *p && !skip; ) {
        size_t l = strcspn(p, "\n");
        char *next = p + l + (p[l] == '\n');
        snprintf(line, sizeof line, "%.*s", (int)l, p);
        if (section_of(line, cur, sizeof cur)) {
            if (in) break;  /* key not in its section: add it after the section's last line */
            in = seen = strcasecmp(cur, section) == 0;
            if (in) at = next;
        } else if (in && key_of(line, key, &val)) {
            at = p; skip = next;
        } else if (in && *trim(line)) {
            at = next;
        }
        p = next;
    }
    if (!(f = fopen(path, "wb"))) { free(buf); return 0; }
    if (!seen) {  /* new section at the end of the file */
        fwrite(buf, 1, len, f);
        if (len > 0 && buf[len - 1] != '\n') fputs("\r\n", f);
        fprintf(f, "[%s]\r\n", section);
        at = skip = buf + len;
    } else {
        fwrite(buf, 1, at - buf, f);
        if (at > buf && at[-1] != '\n') fputs("\r\n", f);
        if (!skip) skip = at;
    }
    fprintf(f, "%s=%s\r\n", key, value);
    fwrite(skip, 1, buf + len - skip, f);
    free(buf);
    return fclose(f) == 0;
}
