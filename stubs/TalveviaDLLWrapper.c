/* Stand-in for the Talvevia converter's native TalveviaDLLWrapper.dll, which cannot be had here.
   Instead of converting, ConvertInDesignFile copies the input's bytes to <output folder>/<input name>.txt. */
#include <stdio.h>
#include <string.h>

typedef void (*PercentCallback)(int, const char *);
typedef void (*MessageCallback)(const char *, const char *);
static PercentCallback percent;
static MessageCallback message;
static const char *trackingId;

void SetProgressCallbacks(PercentCallback percentCallback, MessageCallback messageCallback, const char *id)
{
    percent = percentCallback;
    message = messageCallback;
    trackingId = id;
}

int ConvertInDesignFile(const char *inputPathFile, const char *outputPath)
{
    char path[4096], text[4200];
    const char *name = strrchr(inputPathFile, '/');
    FILE *in = fopen(inputPathFile, "rb"), *out;
    int c;
    if (!in) {
        snprintf(text, sizeof text, "Cannot open %s", inputPathFile);
        message(text, trackingId);
        return 1;
    }
    snprintf(path, sizeof path, "%s/%s.txt", outputPath, name ? name + 1 : inputPathFile);
    if (!(out = fopen(path, "wb"))) {
        fclose(in);
        snprintf(text, sizeof text, "Cannot write %s", path);
        message(text, trackingId);
        return 2;
    }
    percent(0, trackingId);
    while ((c = fgetc(in)) != EOF)
        fputc(c, out);
    fclose(in);
    fclose(out);
    percent(100, trackingId);
    message(path, trackingId);
    return 0;
}
