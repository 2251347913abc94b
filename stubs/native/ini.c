/* Stand-in for the Windows INI-file functions of kernel32 that Settings.cs imports (README.md).
 * They read and write real INI files: "[section]" lines, "key=value" lines, names matched without
 * regard to case, other lines kept as they are. Mono passes the strings as UTF-8, so lengths and
 * sizes count bytes. Each call reads the file afresh and a write rewrites it. */
#include <ctype.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>

typedef struct { char **lines; int count; } ini_t;

static void ini_load(const char *file, ini_t *ini)
{
    ini->lines = NULL;
    ini->count = 0;
    FILE *f = file ? fopen(file, "rb") : NULL;
    if (!f)
        return;
    char *line = NULL;
    size_t cap = 0;
    ssize_t n;
    while ((n = getline(&line, &cap, f)) >= 0) {
        while (n > 0 && (line[n - 1] == '\n' || line[n - 1] == '\r'))
            line[--n] = 0;
        ini->lines = realloc(ini->lines, (ini->count + 1) * sizeof(char *));
        ini->lines[ini->count++] = strdup(line);
    }
    free(line);
    fclose(f);
}

static void ini_free(ini_t *ini)
{
    for (int i = 0; i < ini->count; i++)
        free(ini->lines[i]);
    free(ini->lines);
}

static int ini_save(const char *file, ini_t *ini)
{
    FILE *f = fopen(file, "wb");
    if (!f)
        return 0;
    for (int i = 0; i < ini->count; i++)
        if (ini->lines[i])
            fprintf(f, "%s\r\n", ini->lines[i]);
    return fclose(f) == 0;
}

/* The trimmed text between s and e, copied. */
static char *trimmed(const char *s, const char *e)
{
    while (s < e && isspace((unsigned char)*s)) s++;
    while (e > s && isspace((unsigned char)e[-1])) e--;
    char *r = malloc(e - s + 1);
    memcpy(r, s, e - s);
    r[e - s] = 0;
    return r;
}

static int is_blank(const char *line)
{
    while (isspace((unsigned char)*line)) line++;
    return *line == 0;
}

/* The section a line opens (caller frees), or NULL. */
static char *section_of(const char *line)
{
    const char *s = line;
    while (isspace((unsigned char)*s)) s++;
    if (*s != '[')
        return NULL;
    const char *e = strchr(s, ']');
    return e ? trimmed(s + 1, e) : NULL;
}

/* Splits a "key=value" line; 0 for comments and lines without '='. */
static int key_value(const char *line, char **key, char **value)
{
    const char *s = line;
    while (isspace((unsigned char)*s)) s++;
    const char *eq = strchr(s, '=');
    if (*s == ';' || *s == '[' || !eq)
        return 0;
    *key = trimmed(s, eq);
    *value = trimmed(eq + 1, eq + strlen(eq));
    return 1;
}

/* Index of the section's header line, or -1; *end gets the index after its last line. */
static int find_section(ini_t *ini, const char *section, int *end)
{
    int start = -1;
    for (int i = 0; i < ini->count; i++) {
        char *name = section_of(ini->lines[i]);
        if (!name)
            continue;
        int match = strcasecmp(name, section) == 0;
        free(name);
        if (start >= 0) {
            *end = i;
            return start;
        }
        if (match)
            start = i;
    }
    *end = ini->count;
    return start;
}

/* Index of the key's line inside the section, or -1. */
static int find_key(ini_t *ini, const char *section, const char *key, char **value)
{
    int end, start = find_section(ini, section, &end);
    for (int i = start + 1; start >= 0 && i < end; i++) {
        char *k, *v;
        if (!key_value(ini->lines[i], &k, &v))
            continue;
        int match = strcasecmp(k, key) == 0;
        free(k);
        if (match) {
            if (value) *value = v; else free(v);
            return i;
        }
        free(v);
    }
    return -1;
}

/* Appends a string and its NUL to a list buffer of size bytes; the list ends with a second NUL.
 * Returns 0 once the buffer is full (the list is then cut as the host cuts it). */
static int list_add(char *buf, unsigned size, unsigned *len, const char *s)
{
    size_t n = strlen(s);
    if (size < 2 || *len + n + 2 > size) {
        if (size >= 2) {
            size_t room = size - 2 - *len;
            memcpy(buf + *len, s, room);
            *len = size - 2;
            buf[*len] = 0;
            buf[*len + 1] = 0;
        }
        return 0;
    }
    memcpy(buf + *len, s, n + 1);
    *len += n + 1;
    buf[*len] = 0;
    return 1;
}

static int list_end(char *buf, unsigned size, unsigned len)
{
    if (size == 0)
        return 0;
    if (len == 0 && size >= 2)
        buf[1] = 0;
    buf[len] = 0;
    return len;
}

static unsigned section_names(ini_t *ini, char *buf, unsigned size)
{
    unsigned len = 0;
    for (int i = 0; i < ini->count; i++) {
        char *name = section_of(ini->lines[i]);
        if (!name)
            continue;
        int more = list_add(buf, size, &len, name);
        free(name);
        if (!more)
            return len;
    }
    return list_end(buf, size, len);
}

static unsigned section_keys(ini_t *ini, const char *section, char *buf, unsigned size, int with_values)
{
    unsigned len = 0;
    int end, start = find_section(ini, section, &end);
    for (int i = start + 1; start >= 0 && i < end; i++) {
        char *k, *v;
        if (!key_value(ini->lines[i], &k, &v))
            continue;
        char *entry = k;
        if (with_values) {
            entry = malloc(strlen(k) + strlen(v) + 2);
            sprintf(entry, "%s=%s", k, v);
            free(k);
        }
        free(v);
        int more = list_add(buf, size, &len, entry);
        free(entry);
        if (!more)
            return len;
    }
    return list_end(buf, size, len);
}

unsigned GetPrivateProfileString(const char *section, const char *key, const char *def,
                                 char *buf, unsigned size, const char *file)
{
    ini_t ini;
    unsigned len = 0;
    ini_load(file, &ini);
    if (!section)
        len = section_names(&ini, buf, size);
    else if (!key)
        len = section_keys(&ini, section, buf, size, 0);
    else if (size > 0) {
        char *value = NULL;
        find_key(&ini, section, key, &value);
        const char *s = value ? value : (def ? def : "");
        len = strlen(s);
        if (len > size - 1)
            len = size - 1;
        memcpy(buf, s, len);
        buf[len] = 0;
        free(value);
    }
    ini_free(&ini);
    return len;
}

int GetPrivateProfileInt(const char *section, const char *key, int def, const char *file)
{
    ini_t ini;
    char *value = NULL;
    ini_load(file, &ini);
    int result = def;
    if (section && key && find_key(&ini, section, key, &value) >= 0)
        result = (int)strtol(value, NULL, 10);
    free(value);
    ini_free(&ini);
    return result;
}

int GetPrivateProfileSection(const char *section, char *buf, unsigned size, const char *file)
{
    ini_t ini;
    ini_load(file, &ini);
    int len = section ? (int)section_keys(&ini, section, buf, size, 1) : list_end(buf, size, 0);
    ini_free(&ini);
    return len;
}

int GetPrivateProfileSectionNames(char *buf, unsigned size, const char *file)
{
    ini_t ini;
    ini_load(file, &ini);
    int len = section_names(&ini, buf, size);
    ini_free(&ini);
    return len;
}

/* A NULL key removes the section, a NULL value removes the key; otherwise the key is set,
 * the section and the file being made when missing. */
int WritePrivateProfileString(const char *section, const char *key, const char *value, const char *file)
{
    if (!section || !file)
        return 0;
    ini_t ini;
    ini_load(file, &ini);
    int end, start = find_section(&ini, section, &end);
    if (!key) {
        for (int i = start; start >= 0 && i < end; i++) {
            free(ini.lines[i]);
            ini.lines[i] = NULL;
        }
    } else {
        int at = find_key(&ini, section, key, NULL);
        if (at >= 0 && !value) {
            free(ini.lines[at]);
            ini.lines[at] = NULL;
        } else if (value) {
            char *line = malloc(strlen(key) + strlen(value) + 2);
            sprintf(line, "%s=%s", key, value);
            if (at >= 0) {
                free(ini.lines[at]);
                ini.lines[at] = line;
            } else {
                /* A new section goes at the end; a new key after the section's last entry. */
                int add = start >= 0 ? 1 : 2;
                if (start < 0)
                    end = ini.count;
                else
                    while (end > start + 1 && is_blank(ini.lines[end - 1]))
                        end--;
                ini.lines = realloc(ini.lines, (ini.count + add) * sizeof(char *));
                memmove(ini.lines + end + add, ini.lines + end, (ini.count - end) * sizeof(char *));
                if (start < 0) {
                    ini.lines[end] = malloc(strlen(section) + 3);
                    sprintf(ini.lines[end], "[%s]", section);
                }
                ini.lines[end + add - 1] = line;
                ini.count += add;
            }
        }
    }
    int ok = ini_save(file, &ini);
    ini_free(&ini);
    return ok;
}
