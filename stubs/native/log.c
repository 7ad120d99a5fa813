/* Stand-in for the native log DLLs (landetro_log.dll, gfi_log.dll): each entry is appended as a CSV
 * line to the log file the caller names, in the folder it names or in DebugLogs beside this library. */
#define _GNU_SOURCE
#include <pthread.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <sys/file.h>
#include <sys/stat.h>
#include <sys/syscall.h>
#include <sys/time.h>
#include <time.h>
#include <unistd.h>
#include "common.h"

#define GFILOG_OUTPUT_CSVFILE 2
#define MAX_LOGS 64

typedef struct {
	int used, output, limit;
	char path[4096], source[256];
} log_t;

static log_t logs[MAX_LOGS];
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

/* The request names the arguments that follow, e.g. "%Source; %Locking; %CSV Log Name; %Product Registry; %Output Type; %CSV Limit;". */
int gfilog_start_ex_w(uintptr_t *handle, const uint16_t *request, ...)
{
	char req[1024], name[1024] = "log.csv", dir[4096], text[4096];
	char *token, *save;
	int i, output = GFILOG_OUTPUT_CSVFILE, limit = 0;
	char source[256] = "";
	va_list args;

	snprintf(dir, sizeof(dir), "%sDebugLogs", stubs_home());
	stubs_utf8(request, req, sizeof(req));
	va_start(args, request);
	for (token = strtok_r(req, ";", &save); token; token = strtok_r(NULL, ";", &save)) {
		while (*token == ' ')
			token++;
		if (!strcmp(token, "%Locking"))
			va_arg(args, int);
		else if (!strcmp(token, "%Output Type"))
			output = va_arg(args, int);
		else if (!strcmp(token, "%CSV Limit"))
			limit = va_arg(args, int);
		else if (*token == '%') {
			stubs_utf8(va_arg(args, const uint16_t *), text, sizeof(text));
			if (!strcmp(token, "%Source"))
				snprintf(source, sizeof(source), "%s", text);
			else if (!strcmp(token, "%CSV Log Name"))
				snprintf(name, sizeof(name), "%s", text);
			else if (!strcmp(token, "%Product Directory"))
				snprintf(dir, sizeof(dir), "%s", text);
		}
	}
	va_end(args);

	pthread_mutex_lock(&lock);
	for (i = 0; i < MAX_LOGS && logs[i].used; i++)
		;
	if (i < MAX_LOGS) {
		logs[i].used = 1;
		logs[i].output = output;
		logs[i].limit = limit;
		snprintf(logs[i].path, sizeof(logs[i].path), "%s/%s", dir, name);
		snprintf(logs[i].source, sizeof(logs[i].source), "%s", source);
		*handle = i + 1;
	}
	pthread_mutex_unlock(&lock);
	if (i == MAX_LOGS)
		return 0;
	mkdir(dir, 0777);
	return 1;
}

static const char *type_name(unsigned type)
{
	return type == 0 ? "Error" : type == 1 ? "Warning" : "Information";
}

static int write_line(unsigned handle, unsigned type, const uint16_t *source, const uint16_t *text)
{
	log_t *log;
	char src[256], msg[8192];
	struct timeval now;
	struct tm tm;
	struct stat st;
	FILE *file;

	if (handle < 1 || handle > MAX_LOGS || !logs[handle - 1].used)
		return 0;
	log = &logs[handle - 1];
	if (!(log->output & GFILOG_OUTPUT_CSVFILE))
		return 1;
	if (source)
		stubs_utf8(source, src, sizeof(src));
	else
		snprintf(src, sizeof(src), "%s", log->source);
	stubs_utf8(text, msg, sizeof(msg));
	gettimeofday(&now, NULL);
	localtime_r(&now.tv_sec, &tm);

	file = fopen(log->path, "a");
	if (!file)
		return 0;
	flock(fileno(file), LOCK_EX);
	if (log->limit > 0 && fstat(fileno(file), &st) == 0 && st.st_size >= log->limit) {
		char backup[4200];
		snprintf(backup, sizeof(backup), "%s.bak", log->path);
		rename(log->path, backup);
		fclose(file);
		file = fopen(log->path, "a");
		if (!file)
			return 0;
		flock(fileno(file), LOCK_EX);
	}
	fprintf(file, "%04d-%02d-%02d, %02d:%02d:%02d, %3ld, %u, %x, %lx, %11s, %s, %s\n",
		tm.tm_year + 1900, tm.tm_mon + 1, tm.tm_mday, tm.tm_hour, tm.tm_min, tm.tm_sec,
		(long)(now.tv_usec / 1000), type, (unsigned)getpid(), (long)syscall(SYS_gettid),
		type_name(type), src, msg);
	fclose(file);
	return 1;
}

int gfilog_AddLogEntry(unsigned handle, unsigned type, const uint16_t *source, const uint16_t *message)
{
	return write_line(handle, type, source, message);
}

int gfilog_log_w(unsigned handle, unsigned level, unsigned type, void *data, unsigned size, const uint16_t *text, const uint16_t *extra)
{
	return write_line(handle, type, NULL, text);
}

void gfilog_stop(unsigned handle)
{
	pthread_mutex_lock(&lock);
	if (handle >= 1 && handle <= MAX_LOGS)
		logs[handle - 1].used = 0;
	pthread_mutex_unlock(&lock);
}
