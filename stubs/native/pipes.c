/* Stand-in for the kernel32 named pipes: a pipe "\\.\pipe\NAME" is a Unix message socket
 * Data/pipes/NAME beside this library, so that a local client can talk to a pipe server. Handles are
 * numbers of their own (not file descriptors); other handles are refused. */
#define _GNU_SOURCE
#include <errno.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <sys/socket.h>
#include <sys/stat.h>
#include <sys/un.h>
#include <time.h>
#include <unistd.h>
#include "common.h"

#define ERROR_FILE_NOT_FOUND 2
#define ERROR_INVALID_HANDLE 6
#define ERROR_BROKEN_PIPE 109
#define ERROR_PIPE_CONNECTED 535
#define HANDLE_BASE 0x70000000
#define MAX_PIPES 64

typedef struct {
	int used, listener, client;
	struct sockaddr_un addr;
} pipe_t;

static pipe_t pipes[MAX_PIPES];
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

static int address(const char *name, struct sockaddr_un *addr)
{
	const char *slash = strrchr(name, '\\');
	char dir[4096];
	snprintf(dir, sizeof(dir), "%sData", stubs_home());
	mkdir(dir, 0777);
	strcat(dir, "/pipes");
	mkdir(dir, 0777);
	memset(addr, 0, sizeof(*addr));
	addr->sun_family = AF_UNIX;
	return snprintf(addr->sun_path, sizeof(addr->sun_path), "%s/%s", dir, slash ? slash + 1 : name) < (int)sizeof(addr->sun_path);
}

static pipe_t *find(intptr_t handle)
{
	intptr_t i = handle - HANDLE_BASE;
	if (i >= 0 && i < MAX_PIPES && pipes[i].used)
		return &pipes[i];
	errno = ERROR_INVALID_HANDLE;
	return NULL;
}

intptr_t CreateNamedPipe(const char *name, uint32_t openMode, uint32_t pipeMode, uint32_t instances,
	uint32_t outSize, uint32_t inSize, uint32_t timeout, void *security)
{
	struct sockaddr_un addr;
	int i, fd;

	if (!address(name, &addr)) {
		errno = ERROR_FILE_NOT_FOUND;
		return -1;
	}
	fd = socket(AF_UNIX, SOCK_SEQPACKET, 0);
	unlink(addr.sun_path);
	if (fd < 0 || bind(fd, (struct sockaddr *)&addr, sizeof(addr)) < 0 || listen(fd, 16) < 0) {
		if (fd >= 0)
			close(fd);
		return -1;
	}
	pthread_mutex_lock(&lock);
	for (i = 0; i < MAX_PIPES && pipes[i].used; i++)
		;
	if (i < MAX_PIPES) {
		pipes[i].used = 1;
		pipes[i].listener = fd;
		pipes[i].client = -1;
		pipes[i].addr = addr;
	}
	pthread_mutex_unlock(&lock);
	if (i == MAX_PIPES) {
		close(fd);
		return -1;
	}
	return HANDLE_BASE + i;
}

int ConnectNamedPipe(intptr_t handle, void *overlapped)
{
	pipe_t *p = find(handle);
	if (!p)
		return 0;
	if (p->client >= 0) {
		errno = ERROR_PIPE_CONNECTED;
		return 0;
	}
	p->client = accept(p->listener, NULL, NULL);
	return p->client >= 0;
}

int ReadFile(intptr_t handle, void *buffer, uint32_t size, uint32_t *read, void *overlapped)
{
	pipe_t *p = find(handle);
	ssize_t n;
	if (!p)
		return 0;
	n = recv(p->client, buffer, size, 0);
	if (n <= 0) {
		errno = ERROR_BROKEN_PIPE;
		return 0;
	}
	if (read)
		*read = (uint32_t)n;
	return 1;
}

int WriteFile(intptr_t handle, const void *buffer, uint32_t size, uint32_t *written, void *overlapped)
{
	pipe_t *p = find(handle);
	ssize_t n;
	if (!p)
		return 0;
	n = send(p->client, buffer, size, MSG_NOSIGNAL);
	if (n < 0) {
		errno = ERROR_BROKEN_PIPE;
		return 0;
	}
	if (written)
		*written = (uint32_t)n;
	return 1;
}

int FlushFileBuffers(intptr_t handle)
{
	return find(handle) != NULL;
}

int DisconnectNamedPipe(intptr_t handle)
{
	pipe_t *p = find(handle);
	if (!p)
		return 0;
	if (p->client >= 0)
		close(p->client);
	p->client = -1;
	return 1;
}

int CloseHandle(intptr_t handle)
{
	pipe_t *p = find(handle);
	if (!p)
		return 0;
	DisconnectNamedPipe(handle);
	close(p->listener);
	unlink(p->addr.sun_path);
	pthread_mutex_lock(&lock);
	p->used = 0;
	pthread_mutex_unlock(&lock);
	return 1;
}

/* Connects (waiting up to the timeout for a server), writes the request, reads the reply, closes. */
int CallNamedPipe(const char *name, const void *in, uint32_t inSize, void *out, uint32_t outSize, uint32_t *read, uint32_t timeout)
{
	struct sockaddr_un addr;
	struct timespec pause = { 0, 10 * 1000 * 1000 };
	uint32_t waited = 0;
	ssize_t n;
	int fd;

	if (!address(name, &addr)) {
		errno = ERROR_FILE_NOT_FOUND;
		return 0;
	}
	for (;;) {
		fd = socket(AF_UNIX, SOCK_SEQPACKET, 0);
		if (fd >= 0 && connect(fd, (struct sockaddr *)&addr, sizeof(addr)) == 0)
			break;
		if (fd >= 0)
			close(fd);
		if (waited >= timeout) {
			errno = ERROR_FILE_NOT_FOUND;
			return 0;
		}
		nanosleep(&pause, NULL);
		waited += 10;
	}
	n = send(fd, in, inSize, MSG_NOSIGNAL);
	if (n >= 0)
		n = recv(fd, out, outSize, 0);
	close(fd);
	if (n < 0) {
		errno = ERROR_BROKEN_PIPE;
		return 0;
	}
	if (read)
		*read = (uint32_t)n;
	return 1;
}
