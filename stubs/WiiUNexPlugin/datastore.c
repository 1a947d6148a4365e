/* Stand-in for the game server's DataStore service: objects are kept with their bytes, meta data,
   ratings, passwords and persistence slots, and every request answers from what is kept. A
   request on an object that is not kept ends with an error return code. */
#include <time.h>
#include "plugin.h"

/* ---- layouts the wrapper marshals ---- */
typedef struct { int32_t permission; CppArray *recipientIds; } Permission;
typedef struct { uint16_t slotId; int32_t deleteLastObj; } Persistence;
typedef struct { int64_t initialValue; int32_t min, max; int32_t flag; int8_t key; } RatingInit;
typedef struct {
	uint32_t size, dataFlag; uint16_t dataType, period;
	Permission *accessPermission, *updatePermission; Persistence *persistence;
	CppArray *name, *tags, *ratingInit, *meta;
} PostParam;
typedef struct { int32_t useOne, transactional; CppArray *dataIds, *params; } DataList;
typedef struct { uint64_t dataId; uint32_t netErrCode; int32_t returnCode; } DsResult;
typedef struct { int64_t totalValue; uint32_t count; int64_t initialValue; int8_t slot; } RatingInfo;
typedef struct { uint32_t ownerId; uint16_t slotId; uint64_t dataId; } PersistenceInfo;
typedef struct { uint64_t dataId, accessPassword, updatePassword; } PasswordInfo;
typedef struct { int16_t year; uint8_t month, day, hour, minute, second; } DateTime;
typedef struct {
	uint64_t dataId; uint32_t ownerId, size; CppArray *name, *metaBinary, *tags, *ratings;
	DateTime createdTime, updatedTime, expireTime; uint16_t dataType, period;
	uint32_t status, flag, referredCnt; int32_t accessPermission, updatePermission;
} MetaInfo;
typedef struct { uint32_t totalCount; int32_t totalCountType; CppArray *metaInfos; } SearchResult;
typedef struct { uint32_t offset, size; } ResultRange;
typedef struct {
	uint32_t searchType, ownerType; CppArray *ownerIds, *destinationIds;
	DateTime *createdAfter, *createdBefore, *updatedAfter, *updatedBefore;
	uint32_t sortOrderColumn, sortOrder; ResultRange *resultRange; uint32_t resultOption;
	CppArray *tags; uint32_t minimalRatingFrequency; int32_t totalCountEnabled, useCache; uint16_t dataType;
} SearchParam;
typedef struct { uint64_t dataId, updatePassword; } DeleteParam;
typedef struct { int32_t transactional; CppArray *params; } DeleteDataList;
typedef struct { uint64_t dataId, updatePassword; uint32_t size; } UpdateParam;
typedef struct { uint32_t ownerId; uint16_t slotId; } PersistenceTarget;
typedef struct { uint64_t dataId, accessPassword; PersistenceTarget *target; int32_t useDataId; } GetParam;
typedef struct { uint64_t dataId, accessPassword; PersistenceTarget *target; uint32_t resultOption; int32_t useDataId; } GetMetaParam;
typedef struct { int32_t useDataId; CppArray *dataIds, *params; } GetMetaDataList;
typedef struct { uint32_t comparisonFlag, dataStatus; uint16_t dataType, period; Permission *accessPermission, *updatePermission; CppArray *name, *tags, *meta; } CompareParam;
typedef struct {
	uint64_t dataId, updatePassword; uint32_t modificationFlag, dataStatus; uint16_t dataType, period;
	Permission *accessPermission, *updatePermission; CppArray *name, *tags, *meta; CompareParam *compareParam;
} ChangeMetaParam;
typedef struct { int32_t useDataId, transactional; CppArray *dataIds, *params; } ChangeMetaDataList;
typedef struct { uint64_t dataId; int8_t slot; } RatingTarget;
typedef struct { uint64_t accessPassword; int32_t ratingValue; } RateParam;
typedef struct { int32_t useOne, transactional; CppArray *targets, *params; } RateDataList;
typedef struct { int32_t transactional; CppArray *dataIds; } ResetDataList;
typedef struct { uint32_t pid; CppArray *slotIds; } PersistenceDataList;
typedef struct { uint64_t dataId, accessPassword; } TouchParam;

#define NUM_RATING_SLOT 16
#define NUM_PERSISTENCE_SLOT 16
#define INVALID_SLOT 0xFFFF

typedef struct {
	uint64_t dataId;
	uint32_t ownerId, dataFlag, status, referredCnt;
	uint16_t dataType, period;
	int32_t accessPermission, updatePermission;
	Str name;
	Str tags[16];
	int ntags;
	uint8_t *meta, *data;
	int nmeta, ndata;
	int rated[NUM_RATING_SLOT];
	int64_t ratingTotal[NUM_RATING_SLOT], ratingInitial[NUM_RATING_SLOT];
	uint32_t ratingCount[NUM_RATING_SLOT];
	DateTime created, updated, expire;
	uint64_t serial;
} Object;

static Object **objects;
static int nobjects;
static uint64_t nextDataId = 1000001, serial;
static uint64_t persistence[NUM_PERSISTENCE_SLOT];

static DateTime now_plus(int days)
{
	time_t t = time(NULL) + (time_t)days * 86400;
	struct tm tm;
	DateTime d;
	gmtime_r(&t, &tm);
	d.year = tm.tm_year + 1900;
	d.month = tm.tm_mon + 1;
	d.day = tm.tm_mday;
	d.hour = tm.tm_hour;
	d.minute = tm.tm_min;
	d.second = tm.tm_sec;
	return d;
}

static Object *find(uint64_t dataId)
{
	int i;
	for (i = 0; i < nobjects; i++)
		if (objects[i]->dataId == dataId)
			return objects[i];
	return NULL;
}

static uint64_t access_password(uint64_t dataId) { return dataId * 2654435761ull + 17; }
static uint64_t update_password(uint64_t dataId) { return dataId * 40503ull + 29; }

static void set_tags(Object *o, const CppArray *tags)
{
	int i;
	for (i = 0; i < o->ntags; i++)
		str_free(&o->tags[i]);
	o->ntags = 0;
	for (i = 0; tags && tags->ptr && i < tags->count && i < 16; i++)
		o->tags[o->ntags++] = str_copy(((CppArray **)tags->ptr)[i]);
}

static uint64_t post(const PostParam *p, const void *buf)
{
	Object *o = calloc(1, sizeof(Object));
	int i;
	o->dataId = nextDataId++;
	o->ownerId = own_pid();
	o->dataFlag = p->dataFlag;
	o->dataType = p->dataType;
	o->period = p->period;
	o->accessPermission = p->accessPermission ? p->accessPermission->permission : 0;
	o->updatePermission = p->updatePermission ? p->updatePermission->permission : 0;
	o->name = str_copy(p->name);
	set_tags(o, p->tags);
	o->nmeta = list_copy(p->meta, 1, (void **)&o->meta);
	o->ndata = p->size;
	o->data = malloc(p->size + 1);
	if (buf && p->size)
		memcpy(o->data, buf, p->size);
	for (i = 0; p->ratingInit && p->ratingInit->ptr && i < p->ratingInit->count; i++) {
		RatingInit *ri = (RatingInit *)p->ratingInit->ptr + i;
		if (ri->key >= 0 && ri->key < NUM_RATING_SLOT) {
			o->rated[(int)ri->key] = 1;
			o->ratingInitial[(int)ri->key] = ri->initialValue;
			o->ratingTotal[(int)ri->key] = ri->initialValue;
		}
	}
	o->created = o->updated = now_plus(0);
	o->expire = now_plus(p->period);
	o->serial = ++serial;
	if (p->persistence && p->persistence->slotId < NUM_PERSISTENCE_SLOT)
		persistence[p->persistence->slotId] = o->dataId;
	objects = realloc(objects, sizeof(Object *) * (nobjects + 1));
	objects[nobjects++] = o;
	return o->dataId;
}

static void remove_object(Object *o)
{
	int i, j = 0;
	for (i = 0; i < nobjects; i++)
		if (objects[i] != o)
			objects[j++] = objects[i];
	nobjects = j;
	for (i = 0; i < NUM_PERSISTENCE_SLOT; i++)
		if (persistence[i] == o->dataId)
			persistence[i] = 0;
	for (i = 0; i < o->ntags; i++)
		str_free(&o->tags[i]);
	str_free(&o->name);
	free(o->meta);
	free(o->data);
	free(o);
}

static RatingInfo rating_info(const Object *o, int slot)
{
	RatingInfo info;
	memset(&info, 0, sizeof(info));
	info.slot = slot;
	info.totalValue = o->ratingTotal[slot];
	info.count = o->ratingCount[slot];
	info.initialValue = o->ratingInitial[slot];
	return info;
}

static CppArray *ratings_of(Result *r, const Object *o)
{
	int i, n = 0;
	RatingInfo *e;
	CppArray *a;
	for (i = 0; i < NUM_RATING_SLOT; i++)
		n += o->rated[i];
	a = rarray(r, n, sizeof(RatingInfo), (void **)&e);
	for (i = 0, n = 0; i < NUM_RATING_SLOT; i++)
		if (o->rated[i])
			e[n++] = rating_info(o, i);
	return a;
}

static MetaInfo *meta_info(Result *r, const Object *o)
{
	MetaInfo *m = ralloc(r, sizeof(MetaInfo));
	CppArray **tags;
	int i;
	m->dataId = o->dataId;
	m->ownerId = o->ownerId;
	m->size = o->ndata;
	m->name = rstring(r, o->name);
	m->metaBinary = rbytes(r, o->meta, o->nmeta);
	m->tags = rarray(r, o->ntags, sizeof(CppArray *), (void **)&tags);
	for (i = 0; i < o->ntags; i++)
		tags[i] = rstring(r, o->tags[i]);
	m->ratings = ratings_of(r, o);
	m->createdTime = o->created;
	m->updatedTime = o->updated;
	m->expireTime = o->expire;
	m->dataType = o->dataType;
	m->period = o->period;
	m->status = o->status;
	m->flag = o->dataFlag;
	m->referredCnt = o->referredCnt;
	m->accessPermission = o->accessPermission;
	m->updatePermission = o->updatePermission;
	return m;
}

static Object *target_object(uint64_t dataId, const PersistenceTarget *t, int useDataId)
{
	if (!useDataId && t && t->slotId < NUM_PERSISTENCE_SLOT)
		dataId = persistence[t->slotId];
	return find(dataId);
}

static CppArray_INT *results_list(Result *r, int n, DsResult **out)
{
	return rwrap(r, rarray(r, n, sizeof(DsResult), (void **)out));
}

static void item_result(DsResult *d, uint64_t dataId, int ok)
{
	d->dataId = dataId;
	d->netErrCode = 0;
	d->returnCode = ok ? 0 : ERROR_BIT;
}

/* ---- post ---- */

API int DataStore_PostObjectAsync(PostParam *pParam, void *pUpBuf, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_POSTOBJECT);
	uint64_t *id;
	if (r->r.netErrCode)
		return 1;
	id = ralloc(r, 8);
	*id = post(pParam, pUpBuf);
	r->r.pParam1 = id;
	return 1;
}

API int DataStore_PostMetaAsync(PostParam *pParam, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_POSTMETA);
	uint64_t *id;
	if (r->r.netErrCode)
		return 1;
	id = ralloc(r, 8);
	*id = post(pParam, NULL);
	r->r.pParam1 = id;
	return 1;
}

API int DataStore_PostObjectAsyncByDataList(DataList *pParam, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_POSTMETA_DATALIST);
	int i, n = pParam->params->count;
	DsResult *d;
	if (r->r.netErrCode)
		return 1;
	if (pParam->useOne)
		n = pParam->dataIds->count;
	r->r.pParam1 = results_list(r, n, &d);
	for (i = 0; i < n; i++) {
		PostParam *p = ((PostParam **)pParam->params->ptr)[pParam->useOne ? 0 : i];
		item_result(&d[i], post(p, NULL), 1);
	}
	return 1;
}

API int DataStore_CompleteSuspendedPostObjectAsync(CppArray *pParam, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_COMPLETEPOSTOBJECT);
	int i;
	for (i = 0; !r->r.netErrCode && i < pParam->count; i++)
		if (!find(((uint64_t *)pParam->ptr)[i]))
			fail(r, ERROR_BIT);
	return 1;
}

/* ---- search ---- */

static int has_tags(const Object *o, const CppArray *tags)
{
	int i, j;
	for (i = 0; tags && tags->ptr && i < tags->count; i++) {
		Str t = str_copy(((CppArray **)tags->ptr)[i]);
		int found = 0;
		for (j = 0; j < o->ntags && !found; j++)
			found = str_eq(o->tags[j], t);
		str_free(&t);
		if (!found)
			return 0;
	}
	return 1;
}

static int64_t sort_key(const Object *o, uint32_t column)
{
	if (column >= 64 && column < 80)
		return o->ratingTotal[column - 64];
	if (column >= 96 && column < 112)
		return o->ratingCount[column - 96] ? o->ratingTotal[column - 96] / (int64_t)o->ratingCount[column - 96] : 0;
	return (int64_t)o->serial;
}

static int matches(const Object *o, const SearchParam *p)
{
	int i, owner = p->ownerIds && p->ownerIds->count ? 0 : 1;
	for (i = 0; !owner && i < p->ownerIds->count; i++)
		owner = ((uint32_t *)p->ownerIds->ptr)[i] == o->ownerId;
	if (!owner)
		return 0;
	if (p->dataType != 0xFFFF && p->dataType != o->dataType)
		return 0;
	if (p->searchType == 9 || p->searchType == 10 || p->searchType == 14)
		return o->ownerId == own_pid();
	return has_tags(o, p->tags);
}

static void search(Result *r, const SearchParam *p)
{
	Object **found = malloc(sizeof(Object *) * (nobjects + 1));
	int i, j, n = 0, first = 0, count = 20;
	SearchResult *res = ralloc(r, sizeof(SearchResult));
	void **infos;
	for (i = 0; i < nobjects; i++)
		if (matches(objects[i], p))
			found[n++] = objects[i];
	for (i = 1; i < n; i++)
		for (j = i; j > 0; j--) {
			int64_t a = sort_key(found[j], p->sortOrderColumn), b = sort_key(found[j - 1], p->sortOrderColumn);
			if (p->sortOrder ? a <= b : a >= b)
				break;
			Object *t = found[j]; found[j] = found[j - 1]; found[j - 1] = t;
		}
	if (p->resultRange) {
		first = p->resultRange->offset == 0xFFFFFFFFu ? 0 : (int)p->resultRange->offset;
		count = p->resultRange->size;
	}
	if (first > n)
		first = n;
	if (count > n - first)
		count = n - first;
	res->totalCount = n;
	res->totalCountType = 0;
	res->metaInfos = rarray(r, count, sizeof(void *), (void **)&infos);
	for (i = 0; i < count; i++)
		infos[i] = meta_info(r, found[first + i]);
	r->r.pParam1 = res;
	free(found);
}

API int DataStore_SearchObjectAsync(SearchParam *pParam, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_SEARCHOBJECT);
	if (!r->r.netErrCode)
		search(r, pParam);
	return 1;
}

API int DataStore_SearchObjectLightAsync(SearchParam *pParam, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_SEARCHOBJECTLIGHT);
	if (!r->r.netErrCode)
		search(r, pParam);
	return 1;
}

/* ---- delete, update, get, touch ---- */

API int DataStore_DeleteObjectAsync(DeleteParam *pParam, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_DELETEOBJECT);
	Object *o = find(pParam->dataId);
	if (r->r.netErrCode)
		return 1;
	if (o)
		remove_object(o);
	else
		fail(r, ERROR_BIT);
	return 1;
}

API int DataStore_DeleteObjectAsyncByDataList(DeleteDataList *pParam, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_DELETEOBJECT_DATALIST);
	int i, n = pParam->params->count;
	DsResult *d;
	if (r->r.netErrCode)
		return 1;
	r->r.pParam1 = results_list(r, n, &d);
	for (i = 0; i < n; i++) {
		DeleteParam *p = (DeleteParam *)pParam->params->ptr + i;
		Object *o = find(p->dataId);
		item_result(&d[i], p->dataId, o != NULL);
		if (o)
			remove_object(o);
	}
	return 1;
}

API int DataStore_UpdateObjectAsync(UpdateParam *pParam, void *pUpBuf, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_UPDATEOBJECT);
	Object *o = find(pParam->dataId);
	if (r->r.netErrCode)
		return 1;
	if (!o) {
		fail(r, ERROR_BIT);
		return 1;
	}
	free(o->data);
	o->ndata = pParam->size;
	o->data = malloc(pParam->size + 1);
	if (pUpBuf && pParam->size)
		memcpy(o->data, pUpBuf, pParam->size);
	o->updated = now_plus(0);
	return 1;
}

/* The object's bytes, up to the buffer size asked for. */
API int DataStore_GetObjectAsync(GetParam *pParam, uint32_t getBufSize, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_GETOBJECT);
	Object *o = target_object(pParam->dataId, pParam->target, pParam->useDataId);
	uint32_t *size;
	if (r->r.netErrCode)
		return 1;
	if (!o) {
		fail(r, ERROR_BIT);
		return 1;
	}
	size = ralloc(r, 4);
	*size = (uint32_t)o->ndata < getBufSize ? (uint32_t)o->ndata : getBufSize;
	r->r.pParam1 = ralloc(r, *size);
	memcpy(r->r.pParam1, o->data, *size);
	r->r.pParam2 = size;
	o->referredCnt++;
	return 1;
}

API int DataStore_TouchObjectAsync(TouchParam *pParam, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_TOUCHOBJECT);
	Object *o = find(pParam->dataId);
	if (r->r.netErrCode)
		return 1;
	if (o)
		o->expire = now_plus(o->period);
	else
		fail(r, ERROR_BIT);
	return 1;
}

/* ---- meta ---- */

API int DataStore_GetMetaAsync(GetMetaParam *pParam, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_GETMETA);
	Object *o = target_object(pParam->dataId, pParam->target, pParam->useDataId);
	if (r->r.netErrCode)
		return 1;
	if (o)
		r->r.pParam1 = meta_info(r, o);
	else
		fail(r, ERROR_BIT);
	return 1;
}

API int DataStore_GetMetaAsyncByDataList(GetMetaDataList *pParam, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_GETMETA_DATALIST);
	int i, n = pParam->useDataId ? pParam->dataIds->count : pParam->params->count;
	void **infos;
	DsResult *d;
	if (r->r.netErrCode)
		return 1;
	r->r.pParam1 = rwrap(r, rarray(r, n, sizeof(void *), (void **)&infos));
	r->r.pParam2 = results_list(r, n, &d);
	for (i = 0; i < n; i++) {
		GetMetaParam *p = ((GetMetaParam **)pParam->params->ptr)[pParam->params->count > i ? i : 0];
		uint64_t id = pParam->useDataId ? ((uint64_t *)pParam->dataIds->ptr)[i] : p->dataId;
		Object *o = pParam->useDataId ? find(id) : target_object(id, p->target, p->useDataId);
		item_result(&d[i], id, o != NULL);
		infos[i] = o ? meta_info(r, o) : meta_info(r, &(Object){ 0 });
	}
	return 1;
}

static int same_compare(const Object *o, const CompareParam *c)
{
	uint32_t f = c->comparisonFlag;
	Str name;
	int ok = 1;
	if (f == 0)
		return 1;
	if (f & 1) {
		name = str_copy(c->name);
		ok = str_eq(name, o->name);
		str_free(&name);
	}
	if ((f & 2) && c->accessPermission && c->accessPermission->permission != o->accessPermission) ok = 0;
	if ((f & 4) && c->updatePermission && c->updatePermission->permission != o->updatePermission) ok = 0;
	if ((f & 8) && c->period != o->period) ok = 0;
	if ((f & 64) && c->dataType != o->dataType) ok = 0;
	if ((f & 256) && c->dataStatus != o->status) ok = 0;
	return ok;
}

static int change_meta(Object *o, const ChangeMetaParam *p)
{
	uint32_t f = p->modificationFlag;
	if (!o || (p->compareParam && !same_compare(o, p->compareParam)))
		return 0;
	if (f & 1) {
		str_free(&o->name);
		o->name = str_copy(p->name);
	}
	if ((f & 2) && p->accessPermission) o->accessPermission = p->accessPermission->permission;
	if ((f & 4) && p->updatePermission) o->updatePermission = p->updatePermission->permission;
	if (f & 8) {
		o->period = p->period;
		o->expire = now_plus(p->period);
	}
	if (f & 16) {
		free(o->meta);
		o->nmeta = list_copy(p->meta, 1, (void **)&o->meta);
	}
	if (f & 32) set_tags(o, p->tags);
	if (f & 128) o->dataType = p->dataType;
	if (f & 512) o->status = p->dataStatus;
	o->updated = now_plus(0);
	return 1;
}

API int DataStore_ChangeMetaAsync(ChangeMetaParam *pParam, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_CHANGEMETA);
	if (!r->r.netErrCode && !change_meta(find(pParam->dataId), pParam))
		fail(r, ERROR_BIT);
	return 1;
}

API int DataStore_ChangeMetaAsyncByDataList(ChangeMetaDataList *pParam, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_CHANGEMETA_DATALIST);
	int i, n = pParam->useDataId ? pParam->dataIds->count : pParam->params->count;
	DsResult *d;
	if (r->r.netErrCode)
		return 1;
	r->r.pParam1 = results_list(r, n, &d);
	for (i = 0; i < n; i++) {
		ChangeMetaParam *p = ((ChangeMetaParam **)pParam->params->ptr)[pParam->params->count > i ? i : 0];
		uint64_t id = pParam->useDataId ? ((uint64_t *)pParam->dataIds->ptr)[i] : p->dataId;
		item_result(&d[i], id, change_meta(find(id), p));
	}
	return 1;
}

/* ---- ratings ---- */

static int rate(Object *o, int slot, int32_t value, RatingInfo *out)
{
	if (!o || slot < 0 || slot >= NUM_RATING_SLOT)
		return 0;
	o->rated[slot] = 1;
	o->ratingTotal[slot] += value;
	o->ratingCount[slot]++;
	*out = rating_info(o, slot);
	return 1;
}

API int DataStore_RateObjectAsync(RatingTarget *pTarget, RateParam *pRateParam, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_RATEOBJECT);
	RatingInfo *info;
	if (r->r.netErrCode)
		return 1;
	info = ralloc(r, sizeof(RatingInfo));
	if (rate(find(pTarget->dataId), pTarget->slot, pRateParam->ratingValue, info))
		r->r.pParam1 = info;
	else
		fail(r, ERROR_BIT);
	return 1;
}

static void rate_list(Result *r, const CppArray *targets, const CppArray *params, int useOne)
{
	int i, n = targets->count;
	RatingInfo *infos;
	DsResult *d;
	r->r.pParam1 = rwrap(r, rarray(r, n, sizeof(RatingInfo), (void **)&infos));
	r->r.pParam2 = results_list(r, n, &d);
	for (i = 0; i < n; i++) {
		RatingTarget *t = (RatingTarget *)targets->ptr + i;
		RateParam *p = (RateParam *)params->ptr + (useOne ? 0 : i);
		item_result(&d[i], t->dataId, rate(find(t->dataId), t->slot, p->ratingValue, &infos[i]));
	}
}

API int DataStore_RateObjectAsyncByDataList(RateDataList *pParam, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_RATEOBJECT_DATALIST);
	if (!r->r.netErrCode)
		rate_list(r, pParam->targets, pParam->params, pParam->useOne);
	return 1;
}

/* Rates each target; a target that is not kept is posted first with its post parameters. */
API int DataStore_RateObjectsWithPostingAsync(CppArray *pParam, CppArray *pObject, CppArray *pPostParam, int useOneParam, int transactional, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_RATEOBJECTSWITHPOSTING);
	int i;
	if (r->r.netErrCode)
		return 1;
	for (i = 0; i < pParam->count; i++) {
		RatingTarget *t = (RatingTarget *)pParam->ptr + i;
		if (!find(t->dataId))
			t->dataId = post(((PostParam **)pPostParam->ptr)[useOneParam ? 0 : i], NULL);
	}
	rate_list(r, pParam, pObject, useOneParam);
	return 1;
}

API int DataStore_GetRatingAsync(RatingTarget *pParam, uint64_t accessPassword, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_GETRATING);
	Object *o = find(pParam->dataId);
	RatingInfo *info;
	if (r->r.netErrCode)
		return 1;
	if (!o || pParam->slot < 0 || pParam->slot >= NUM_RATING_SLOT) {
		fail(r, ERROR_BIT);
		return 1;
	}
	info = ralloc(r, sizeof(RatingInfo));
	*info = rating_info(o, pParam->slot);
	r->r.pParam1 = info;
	return 1;
}

/* The rated slots of each object, as a bare list of per-object lists. */
API int DataStore_GetRatingAsyncByDataList(CppArray *pParam, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_GETRATING_DATALIST);
	int i, n = pParam->count;
	void **lists;
	DsResult *d;
	if (r->r.netErrCode)
		return 1;
	r->r.pParam1 = rarray(r, n, sizeof(void *), (void **)&lists);
	r->r.pParam2 = results_list(r, n, &d);
	for (i = 0; i < n; i++) {
		uint64_t id = ((uint64_t *)pParam->ptr)[i];
		Object *o = find(id);
		item_result(&d[i], id, o != NULL);
		lists[i] = rwrap(r, o ? ratings_of(r, o) : rarray(r, 0, sizeof(RatingInfo), NULL));
	}
	return 1;
}

static int reset_rating(Object *o, int slot)
{
	int i;
	if (!o)
		return 0;
	for (i = 0; i < NUM_RATING_SLOT; i++)
		if (slot < 0 || i == slot) {
			o->ratingTotal[i] = o->ratingInitial[i];
			o->ratingCount[i] = 0;
		}
	return 1;
}

API int DataStore_ResetRatingAsync(RatingTarget *pParam, uint64_t accessPassword, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_RESETRATING);
	if (!r->r.netErrCode && !reset_rating(find(pParam->dataId), pParam->slot))
		fail(r, ERROR_BIT);
	return 1;
}

API int DataStore_ResetRatingAsyncByDataList(ResetDataList *pParam, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_RESETRATING_DATALIST);
	int i, n = pParam->dataIds->count;
	DsResult *d;
	if (r->r.netErrCode)
		return 1;
	r->r.pParam1 = results_list(r, n, &d);
	for (i = 0; i < n; i++) {
		uint64_t id = ((uint64_t *)pParam->dataIds->ptr)[i];
		item_result(&d[i], id, reset_rating(find(id), -1));
	}
	return 1;
}

/* ---- persistence and passwords ---- */

static PersistenceInfo persistence_info(uint32_t pid, uint16_t slot)
{
	PersistenceInfo info;
	memset(&info, 0, sizeof(info));
	info.ownerId = pid;
	info.slotId = slot;
	info.dataId = pid == own_pid() && slot < NUM_PERSISTENCE_SLOT ? persistence[slot] : 0;
	return info;
}

API int DataStore_GetPersistenceInfoAsync(uint32_t principalId, uint16_t slotId, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_GETPERSISTENCEINFO);
	PersistenceInfo *info;
	if (r->r.netErrCode)
		return 1;
	info = ralloc(r, sizeof(PersistenceInfo));
	*info = persistence_info(principalId ? principalId : own_pid(), slotId);
	if (info->dataId)
		r->r.pParam1 = info;
	else
		fail(r, ERROR_BIT);
	return 1;
}

API int DataStore_GetPersistenceInfoAsyncByDataList(PersistenceDataList *pDataList, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_GETPERSISTENCEINFO_DATALIST);
	int i, n = pDataList->slotIds->count;
	PersistenceInfo *infos;
	DsResult *d;
	if (r->r.netErrCode)
		return 1;
	r->r.pParam1 = rwrap(r, rarray(r, n, sizeof(PersistenceInfo), (void **)&infos));
	r->r.pParam2 = results_list(r, n, &d);
	for (i = 0; i < n; i++) {
		infos[i] = persistence_info(pDataList->pid ? pDataList->pid : own_pid(), ((uint16_t *)pDataList->slotIds->ptr)[i]);
		item_result(&d[i], infos[i].dataId, infos[i].dataId != 0);
	}
	return 1;
}

API int DataStore_PerpetuateObjectAsync(uint16_t slotId, uint64_t dataId, int deleteFlag, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_PERPETUATEOBJECT);
	Object *old;
	if (r->r.netErrCode)
		return 1;
	if (slotId >= NUM_PERSISTENCE_SLOT || !find(dataId)) {
		fail(r, ERROR_BIT);
		return 1;
	}
	old = find(persistence[slotId]);
	persistence[slotId] = dataId;
	if (deleteFlag && old && old->dataId != dataId)
		remove_object(old);
	return 1;
}

API int DataStore_UnperpetuateObjectAsync(uint16_t slotId, int deleteFlag, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_UNPERPETUATEOBJECT);
	Object *old;
	if (r->r.netErrCode)
		return 1;
	if (slotId >= NUM_PERSISTENCE_SLOT || !persistence[slotId]) {
		fail(r, ERROR_BIT);
		return 1;
	}
	old = find(persistence[slotId]);
	persistence[slotId] = 0;
	if (deleteFlag && old)
		remove_object(old);
	return 1;
}

static PasswordInfo password_info(uint64_t dataId)
{
	PasswordInfo info;
	info.dataId = dataId;
	info.accessPassword = access_password(dataId);
	info.updatePassword = update_password(dataId);
	return info;
}

API int DataStore_GetPasswordInfoAsync(uint64_t dataId, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_GETPASSWORDINFO);
	PasswordInfo *info;
	if (r->r.netErrCode)
		return 1;
	if (!find(dataId)) {
		fail(r, ERROR_BIT);
		return 1;
	}
	info = ralloc(r, sizeof(PasswordInfo));
	*info = password_info(dataId);
	r->r.pParam1 = info;
	return 1;
}

API int DataStore_GetPasswordInfoAsyncByDataList(CppArray *pParam, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_GETPASSWORDINFO_DATALIST);
	int i, n = pParam->count;
	PasswordInfo *infos;
	DsResult *d;
	if (r->r.netErrCode)
		return 1;
	r->r.pParam1 = rwrap(r, rarray(r, n, sizeof(PasswordInfo), (void **)&infos));
	r->r.pParam2 = results_list(r, n, &d);
	for (i = 0; i < n; i++) {
		uint64_t id = ((uint64_t *)pParam->ptr)[i];
		infos[i] = password_info(id);
		item_result(&d[i], id, find(id) != NULL);
	}
	return 1;
}
