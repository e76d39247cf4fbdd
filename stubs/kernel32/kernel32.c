/* Stand-in for the two kernel32 profile-string functions that 005 IniFile calls through DllImport("kernel32"); gcc builds it into libkernel32.so next to the assembly, where .NET finds it on Linux. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

/* The file as lines without their line ends. */
typedef struct { char **lines; int count; } IniLines;

static IniLines load(const char *path)
{
    IniLines ini = { NULL, 0 };
    FILE *file = fopen(path, "rb");
    if (file == NULL) return ini;
    fseek(file, 0, SEEK_END);
    long size = ftell(file);
    fseek(file, 0, SEEK_SET);
    char *text = malloc(size + 1);
    size = (long)fread(text, 1, size, file);
    text[size] = 0;
    fclose(file);
    ini.lines = malloc(sizeof(char *) * (size + 1));
    char *line = text;
    while (*line != 0)
    {
        char *end = strchr(line, '\n');
        size_t length = end ? (size_t)(end - line) : strlen(line);
        size_t keep = (length > 0 && line[length - 1] == '\r') ? length - 1 : length;
        ini.lines[ini.count] = strndup(line, keep);
        ini.count++;
        line += length + (end ? 1 : 0);
    }
    free(text);
    return ini;
}

static void release(IniLines *ini)
{
    for (int i = 0; i < ini->count; i++) free(ini->lines[i]);
    free(ini->lines);
}

/* A copy of [begin, end) without the blanks around it. */
static char *trimmed(const char *begin, const char *end)
{
    while (begin < end && isspace((unsigned char)*begin)) begin++;
    while (end > begin && isspace((unsigned char)end[-1])) end--;
    return strndup(begin, end - begin);
}

/* The name of a "[section]" line, or NULL. */
static char *section_name(const char *line)
{
    const char *begin = line;
    while (isspace((unsigned char)*begin)) begin++;
    const char *end = strchr(begin, ']');
    if (*begin != '[' || end == NULL) return NULL;
    return trimmed(begin + 1, end);
}

/* Whether a "key=value" line (not a section line) has that key (letter case ignored); *value gets the value when asked. */
static int has_key(const char *line, const char *key, char **value)
{
    const char *equal = strchr(line, '=');
    if (equal == NULL) return 0;
    char *name = trimmed(line, equal);
    int found = strcasecmp(name, key) == 0;
    free(name);
    if (found && value != NULL) *value = trimmed(equal + 1, equal + strlen(equal));
    return found;
}

/* Finds the section's header line, the line that ends it and the key's line (-1 when absent). */
static void locate(IniLines *ini, const char *section, const char *key, int *first, int *last, int *keyLine)
{
    *first = -1; *last = ini->count; *keyLine = -1;
    for (int i = 0; i < ini->count; i++)
    {
        char *name = section_name(ini->lines[i]);
        if (name != NULL)
        {
            if (*first >= 0) { free(name); *last = i; return; }
            if (strcasecmp(name, section) == 0) *first = i;
            free(name);
        }
        else if (*first >= 0 && *keyLine < 0 && key != NULL && has_key(ini->lines[i], key, NULL)) *keyLine = i;
    }
}

/* Copies the key's value (quotes around it removed), or the default, into the buffer; returns the bytes copied. */
int GetPrivateProfileString(const char *section, const char *key, const char *defaultValue, char *buffer, int size, const char *path)
{
    IniLines ini = load(path);
    char *value = NULL;
    int first, last, keyLine;
    if (section != NULL && key != NULL)
    {
        locate(&ini, section, key, &first, &last, &keyLine);
        if (keyLine >= 0) has_key(ini.lines[keyLine], key, &value);
    }
    const char *text = value ? value : (defaultValue ? defaultValue : "");
    size_t length = strlen(text);
    if (value != NULL && length >= 2 && (text[0] == '"' || text[0] == '\'') && text[length - 1] == text[0]) { text++; length -= 2; }
    if (size <= 0) length = 0;
    else
    {
        /* A value longer than the buffer is cut, at a whole UTF-8 character. */
        if (length > (size_t)size - 1) { length = size - 1; while (length > 0 && ((unsigned char)text[length] & 0xC0) == 0x80) length--; }
        memcpy(buffer, text, length);
        buffer[length] = 0;
    }
    free(value);
    release(&ini);
    return (int)length;
}

/* Sets key=value in the section (both added when missing); a NULL value removes the key, a NULL key the whole section.
   Returns long, as IniFile declares it; nonzero on success. */
long WritePrivateProfileString(const char *section, const char *key, const char *value, const char *path)
{
    if (section == NULL || path == NULL) return 0;
    IniLines ini = load(path);
    int first, last, keyLine;
    locate(&ini, section, key, &first, &last, &keyLine);
    if ((key == NULL && first < 0) || (key != NULL && value == NULL && keyLine < 0)) { release(&ini); return 1; }

    FILE *file = fopen(path, "wb");
    if (file == NULL) { release(&ini); return 0; }
    /* A new key goes after the last non-blank line of its section. */
    int insertAfter = -1;
    if (key != NULL && value != NULL && keyLine < 0 && first >= 0)
    {
        insertAfter = last - 1;
        while (insertAfter > first && ini.lines[insertAfter][0] == 0) insertAfter--;
    }
    for (int i = 0; i < ini.count; i++)
    {
        if (key == NULL && i >= first && i < last) continue;
        if (i == keyLine)
        {
            if (value != NULL) fprintf(file, "%s=%s\r\n", key, value);
            continue;
        }
        fprintf(file, "%s\r\n", ini.lines[i]);
        if (i == insertAfter) fprintf(file, "%s=%s\r\n", key, value);
    }
    if (key != NULL && value != NULL && first < 0) fprintf(file, "[%s]\r\n%s=%s\r\n", section, key, value);
    fclose(file);
    release(&ini);
    return 1;
}
