/* Stand-in for the console's native online plugin (network library and game server): shared
   declarations. Layouts are those the managed wrapper marshals on 64-bit. */
#pragma once
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include "asyncnum.h"

#define API __attribute__((visibility("default")))

/* List header: count elements back to back at ptr (a string counts UTF-16 units with its NUL). */
typedef struct { int32_t count; void *ptr; } CppArray;
typedef struct { void *ptr; } CppArray_INT;

typedef struct {
	uint32_t asyncId;
	int32_t asyncNum;
	int32_t pad;
	uint32_t netErrCode;
	int32_t returnCode;
	uint32_t errorCode;
	void *pParam1;
	void *pParam2;
} AsyncResult;

typedef struct Result {
	AsyncResult r;
	void **blocks;
	int nblocks;
	struct Result *next;
} Result;

/* A copied UTF-16 string, without its NUL. */
typedef struct { int n; uint16_t *s; } Str;

/* Queues the result of an accepted request; it is handed over at the next poll. When the service
   is unreachable the result already carries the network error, and the caller does nothing more. */
Result *accept_request(uint32_t asyncId, int asyncNum);
void *ralloc(Result *r, size_t size);
uint32_t *ruint(Result *r, uint32_t v);
/* A list header with room for count elements of size each; *elems gets the elements. */
CppArray *rarray(Result *r, int count, size_t size, void **elems);
CppArray_INT *rwrap(Result *r, CppArray *a);
CppArray *rstring(Result *r, Str s);
CppArray *rbytes(Result *r, const uint8_t *data, int n);
void fail(Result *r, int32_t returnCode);

uint32_t own_pid(void);
uint64_t own_uid(void);
int unreachable(void);

Str str_copy(const CppArray *a);
int str_eq(Str a, Str b);
void str_free(Str *s);
/* Copies a list of count elements of size each; returns the count. */
int list_copy(const CppArray *a, size_t size, void **out);

/* The peer-to-peer part's step at each poll. */
void pia_poll(void);

#define NO_DATA_ERROR 1061105u
#define ERROR_BIT ((int32_t)0x80010001)
