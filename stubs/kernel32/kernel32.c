/* Stand-in for the INI functions of the Windows kernel32.dll that the nordaRex service calls
   through P/Invoke (GetPrivateProfileString, GetPrivateProfileInt), with the Win32 behaviour the
   inventory readers rely on: section and key names match without regard to case, the first
   section and key of a name win, values are trimmed (and one pair of surrounding quotes dropped),
   a missing file, section or key gives the default, the copy is cut to size-1 bytes and the
   count copied is returned; GetPrivateProfileInt returns the default for a missing or empty
   value, else the leading number. Backslashes in the file name are path separators. Text that
   is not UTF-8 is read as the Chinese ANSI code page (GBK) that agents write and handed back as
   UTF-8, the encoding Mono marshals ANSI strings in. */
#include <ctype.h>
#include <iconv.h>
#include <pthread.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>

typedef struct { char *section, *key, *value; } entry;

static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static char cached_path[4096];
static struct stat cached_st;
static char *text;
static entry *entries;
static int count;

static char *trim(char *s)
{
    while (*s == ' ' || *s == '\t') s++;
    char *e = s + strlen(s);
    while (e > s && (e[-1] == ' ' || e[-1] == '\t' || e[-1] == '\r')) *--e = 0;
    return s;
}

static int is_utf8(const unsigned char *s)
{
    while (*s) {
        int n = *s < 0x80 ? 0 : (*s & 0xE0) == 0xC0 ? 1 : (*s & 0xF0) == 0xE0 ? 2 : (*s & 0xF8) == 0xF0 ? 3 : -1;
        if (n < 0) return 0;
        for (s++; n > 0; n--, s++) if ((*s & 0xC0) != 0x80) return 0;
    }
    return 1;
}

/* Returns the text as UTF-8 in a new buffer. */
static char *to_utf8(char *in, size_t len)
{
    if (is_utf8((unsigned char *)in)) return in;
    iconv_t cd = iconv_open("UTF-8", "GBK");
    if (cd == (iconv_t)-1) return in;
    size_t outlen = len * 2 + 1, left = outlen - 1;
    char *out = malloc(outlen), *o = out, *i = in;
    while (len > 0 && iconv(cd, &i, &len, &o, &left) == (size_t)-1) { i++; len--; } /* skip a bad byte */
    *o = 0;
    iconv_close(cd);
    free(in);
    return out;
}

/* Loads and indexes the file unless the one cached is still current; 0 if it cannot be read. */
static int load(const char *path)
{
    struct stat st;
    if (stat(path, &st) != 0) return 0;
    if (text && strcmp(path, cached_path) == 0 && st.st_size == cached_st.st_size && st.st_ino == cached_st.st_ino
        && st.st_mtim.tv_sec == cached_st.st_mtim.tv_sec && st.st_mtim.tv_nsec == cached_st.st_mtim.tv_nsec
        && st.st_ctim.tv_sec == cached_st.st_ctim.tv_sec && st.st_ctim.tv_nsec == cached_st.st_ctim.tv_nsec) return 1;
    FILE *f = fopen(path, "rb");
    if (!f) return 0;
    char *buf = malloc(st.st_size + 1);
    size_t n = fread(buf, 1, st.st_size, f);
    fclose(f);
    buf[n] = 0;
    free(text); free(entries);
    text = to_utf8(buf, n);
    entries = NULL; count = 0;
    int cap = 0;
    char *section = NULL;
    for (char *line = text, *next; line; line = next) {
        next = strchr(line, '\n');
        if (next) *next++ = 0;
        char *s = trim(line);
        if (*s == '[') {
            char *end = strchr(s, ']');
            if (end) { *end = 0; section = trim(s + 1); }
            continue;
        }
        char *eq = strchr(s, '=');
        if (!section || !eq) continue;
        *eq = 0;
        char *v = trim(eq + 1);
        size_t vl = strlen(v);
        if (vl >= 2 && (v[0] == '"' || v[0] == '\'') && v[vl - 1] == v[0]) { v[vl - 1] = 0; v++; }
        if (count == cap) entries = realloc(entries, (cap = cap ? cap * 2 : 256) * sizeof(entry));
        entries[count++] = (entry){ section, trim(s), v };
    }
    snprintf(cached_path, sizeof cached_path, "%s", path);
    cached_st = st;
    return 1;
}

static const char *lookup(const char *section, const char *key, const char *file)
{
    char path[4096];
    snprintf(path, sizeof path, "%s", file ? file : "");
    for (char *p = path; *p; p++) if (*p == '\\') *p = '/';
    if (!section || !key || !load(path)) return NULL;
    for (int i = 0; i < count; i++)
        if (strcasecmp(entries[i].section, section) == 0 && strcasecmp(entries[i].key, key) == 0)
            return entries[i].value;
    return NULL;
}

static int copy_out(const char *value, char *buf, int size)
{
    if (!buf || size <= 0) return 0;
    size_t n = strlen(value);
    if (n > (size_t)size - 1) {
        n = size - 1;
        while (n > 0 && ((unsigned char)value[n] & 0xC0) == 0x80) n--; /* no half characters */
    }
    memcpy(buf, value, n);
    buf[n] = 0;
    return (int)n;
}

int GetPrivateProfileStringA(const char *section, const char *key, const char *def, char *buf, int size, const char *file)
{
    pthread_mutex_lock(&lock);
    const char *v = lookup(section, key, file);
    int n;
    if (v) n = copy_out(v, buf, size);
    else {
        char d[4096];
        snprintf(d, sizeof d, "%s", def ? def : "");
        size_t l = strlen(d);
        while (l > 0 && d[l - 1] == ' ') d[--l] = 0;
        n = copy_out(d, buf, size);
    }
    pthread_mutex_unlock(&lock);
    return n;
}

int GetPrivateProfileString(const char *section, const char *key, const char *def, char *buf, int size, const char *file)
{
    return GetPrivateProfileStringA(section, key, def, buf, size, file);
}

int GetPrivateProfileIntA(const char *section, const char *key, int def, const char *file)
{
    pthread_mutex_lock(&lock);
    const char *v = lookup(section, key, file);
    int r = def;
    if (v && *v) {
        if (v[0] == '0' && (v[1] == 'x' || v[1] == 'X')) r = (int)strtol(v + 2, NULL, 16);
        else r = (int)strtol(v, NULL, 10);
    }
    pthread_mutex_unlock(&lock);
    return r;
}

int GetPrivateProfileInt(const char *section, const char *key, int def, const char *file)
{
    return GetPrivateProfileIntA(section, key, def, file);
}
