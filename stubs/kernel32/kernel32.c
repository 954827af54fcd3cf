/*
 * Stand-in for the Windows kernel32 calls that the code makes, which do not exist outside
 * Windows: the private profile (INI file) calls on real files, and IsProcessorFeaturePresent.
 * Built into libkernel32.so beside the assemblies, where Mono looks for "kernel32".
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
#include <unistd.h>

#define PF_VIRT_FIRMWARE_ENABLED 21

static char *trim(char *text)
{
    char *end;
    while (isspace((unsigned char)*text))
        text++;
    end = text + strlen(text);
    while (end > text && isspace((unsigned char)end[-1]))
        *--end = '\0';
    return text;
}

/* "[name]" gives name, any other line NULL. The line is changed in place. */
static char *section_name(char *line)
{
    char *text = trim(line), *close;
    if (*text != '[' || !(close = strchr(text, ']')))
        return NULL;
    *close = '\0';
    return trim(text + 1);
}

/* "key=value" whose key is key gives value, any other line NULL. The line is changed in place. */
static char *key_value(char *line, const char *key)
{
    char *equals = strchr(line, '=');
    if (!equals)
        return NULL;
    *equals = '\0';
    if (strcasecmp(trim(line), key) != 0)
        return NULL;
    return trim(equals + 1);
}

int GetPrivateProfileString(const char *section, const char *key, const char *def,
                            char *ret, int size, const char *path)
{
    char line[4096], copy[4096], *name, *value;
    const char *found = def ? def : "";
    int in_section = 0, length;
    FILE *file = fopen(path, "r");

    if (file)
    {
        while (fgets(line, sizeof line, file))
        {
            strcpy(copy, line);
            if ((name = section_name(copy)))
                in_section = strcasecmp(name, section) == 0;
            else if (in_section && (value = key_value(line, key)))
            {
                found = strcpy(copy, value);
                break;
            }
        }
        fclose(file);
    }

    if (size <= 0)
        return 0;
    length = (int)strlen(found);
    if (length > size - 1)
        length = size - 1;
    memcpy(ret, found, length);
    ret[length] = '\0';
    return length;
}

/* Replaces the key's line in its section, else adds it at the end of the section, else adds
 * the section at the end of the file. */
long WritePrivateProfileString(const char *section, const char *key, const char *value, const char *path)
{
    char line[4096], copy[4096], *name, *text = NULL;
    size_t length = 0, capacity = 0, needed;
    int in_section = 0, written = 0;
    FILE *file = fopen(path, "r");
    char entry[8192];

    snprintf(entry, sizeof entry, "%s=%s\n", key, value);

#define APPEND(s) do { needed = length + strlen(s) + 1; \
        if (needed > capacity) { capacity = needed * 2; text = realloc(text, capacity); } \
        strcpy(text + length, s); length += strlen(s); } while (0)

    APPEND("");
    if (file)
    {
        while (fgets(line, sizeof line, file))
        {
            strcpy(copy, line);
            if ((name = section_name(copy)))
            {
                if (in_section && !written)
                {
                    APPEND(entry);
                    written = 1;
                }
                in_section = strcasecmp(name, section) == 0;
            }
            else if (in_section && !written)
            {
                strcpy(copy, line);
                if (key_value(copy, key))
                {
                    APPEND(entry);
                    written = 1;
                    continue;
                }
            }
            APPEND(line);
        }
        fclose(file);
    }
    if (!written)
    {
        if (length > 0 && text[length - 1] != '\n')
            APPEND("\n");
        if (!in_section)
        {
            snprintf(line, sizeof line, "[%s]\n", section);
            APPEND(line);
        }
        APPEND(entry);
    }
#undef APPEND

    file = fopen(path, "w");
    if (!file)
    {
        free(text);
        return 0;
    }
    fputs(text, file);
    fclose(file);
    free(text);
    return 1;
}

int IsProcessorFeaturePresent(int feature)
{
    return feature == PF_VIRT_FIRMWARE_ENABLED && access("/dev/kvm", F_OK) == 0;
}
