/* Stand-in for the game server's ranking (and ranking 2) service: scores are kept per category with
   their principal, groups, param and the uploader's common data, and every list is computed from
   what was uploaded. Only the signed-in player uploads here, so friends lists hold the own row.
   A request that finds no score answers with the "no data" error 1061105. */
#include "plugin.h"

/* ---- layouts the wrapper marshals ---- */
typedef struct {
	int32_t rankingMode; uint32_t category; uint32_t score; uint32_t statsFlags;
	int32_t orderCalc; int32_t groupIndex; int32_t timeScope; uint32_t offset;
	uint8_t groupNum; uint8_t length;
} RankingOrder;
typedef struct { uint32_t category; uint32_t score; int32_t orderBy; int32_t updateMode; uint8_t group0, group1; uint64_t param; } RankingScore;
typedef struct { uint64_t nexUniqueId; uint32_t principalId; uint32_t order; uint32_t category; uint32_t score; uint8_t group0, group1; uint64_t param; CppArray *commonData; } RankData;
typedef struct { uint32_t totalCount; CppArray *rankDataList; } RankingResult;
typedef struct { uint8_t changeMask, group0, group1; uint64_t param; } ChangeAttrb;
typedef struct { int32_t useOne; CppArray *categories; CppArray *orders; } CachedTopXParam;

enum { MODE_RANGE, MODE_NEAR, MODE_FRIEND_RANGE, MODE_FRIEND_NEAR, MODE_USER };
#define GROUP_NONE 255

typedef struct { uint32_t category, score, pid; uint64_t uid, param; uint8_t group[2]; int orderBy; } Entry;

static Entry *entries;
static int nentries;
static uint8_t *common;
static int ncommon = -1;

static int better(const Entry *a, const Entry *b)
{
	if (a->score != b->score)
		return a->orderBy ? a->score > b->score : a->score < b->score;
	return a->pid < b->pid;
}

/* The category's rows in order, filtered by the order's group. */
static int category_rows(const RankingOrder *o, uint32_t category, Entry **out)
{
	int i, j, n = 0;
	Entry *rows = malloc(sizeof(Entry) * (nentries + 1));
	for (i = 0; i < nentries; i++) {
		if (entries[i].category != category)
			continue;
		if (o && o->groupIndex != GROUP_NONE && o->groupIndex >= 0 && o->groupIndex < 2 && entries[i].group[o->groupIndex] != o->groupNum)
			continue;
		rows[n++] = entries[i];
	}
	for (i = 1; i < n; i++)
		for (j = i; j > 0 && better(&rows[j], &rows[j - 1]); j--) {
			Entry t = rows[j]; rows[j] = rows[j - 1]; rows[j - 1] = t;
		}
	*out = rows;
	return n;
}

/* Standard order gives equal scores the same number (1, 2, 2, 4); ordinal numbers every row. */
static uint32_t order_of(const Entry *rows, int i, int ordinal)
{
	if (!ordinal)
		while (i > 0 && rows[i - 1].score == rows[i].score)
			i--;
	return i + 1;
}

static void fill_rank_data(Result *r, RankData *d, const Entry *rows, int i, int ordinal)
{
	d->nexUniqueId = rows[i].uid;
	d->principalId = rows[i].pid;
	d->order = order_of(rows, i, ordinal);
	d->category = rows[i].category;
	d->score = rows[i].score;
	d->group0 = rows[i].group[0];
	d->group1 = rows[i].group[1];
	d->param = rows[i].param;
	d->commonData = rows[i].pid == own_pid() && ncommon >= 0 ? rbytes(r, common, ncommon) : NULL;
}

/* Builds the result of rows [first, first + count) of a category. */
static RankingResult *ranking_result(Result *r, const Entry *rows, int nrows, int first, int count, int ordinal, int *picked, int npicked)
{
	RankingResult *res = ralloc(r, sizeof(RankingResult));
	RankData *d;
	int i, n = 0;
	if (picked) {
		res->rankDataList = rarray(r, npicked, sizeof(RankData), (void **)&d);
		for (i = 0; i < npicked; i++)
			fill_rank_data(r, &d[i], rows, picked[i], ordinal);
	} else {
		if (first < 0)
			first = 0;
		if (first < nrows)
			n = nrows - first < count ? nrows - first : count;
		res->rankDataList = rarray(r, n, sizeof(RankData), (void **)&d);
		for (i = 0; i < n; i++)
			fill_rank_data(r, &d[i], rows, first + i, ordinal);
	}
	res->totalCount = nrows;
	return res;
}

static int own_row(const Entry *rows, int n, uint32_t pid)
{
	int i;
	for (i = 0; i < n; i++)
		if (rows[i].pid == pid)
			return i;
	return -1;
}

static void get_ranking(Result *r, const RankingOrder *o, uint32_t pid)
{
	Entry *rows;
	int n = category_rows(o, o->category, &rows), first = o->offset, count = o->length;
	int mine = own_row(rows, n, pid ? pid : own_pid());
	int ordinal = o->orderCalc == 1;
	switch (o->rankingMode) {
	case MODE_NEAR:
		first = mine - count / 2;
		if (mine < 0)
			n = 0;
		break;
	case MODE_FRIEND_RANGE:
	case MODE_FRIEND_NEAR:
	case MODE_USER:
		if (mine < 0) {
			n = 0;
		} else {
			r->r.pParam1 = ranking_result(r, rows, n, 0, 0, ordinal, &mine, 1);
			free(rows);
			return;
		}
		break;
	}
	if (n == 0)
		r->r.netErrCode = NO_DATA_ERROR;
	else
		r->r.pParam1 = ranking_result(r, rows, n, first, count, ordinal, NULL, 0);
	free(rows);
}

API int Ranking_GetRankingAsync(RankingOrder *pParam, uint32_t principalId, uint64_t nexUniqueId, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_GETRANKING);
	if (!r->r.netErrCode)
		get_ranking(r, pParam, principalId);
	return 1;
}

static void get_ranking_by_list(Result *r, const RankingOrder *o, const CppArray *list, int uids)
{
	Entry *rows;
	int n = category_rows(o, o->category, &rows), i, j, npicked = 0;
	int *picked = malloc(sizeof(int) * (n + 1));
	for (i = 0; i < n; i++)
		for (j = 0; j < list->count; j++)
			if (uids ? rows[i].uid == ((uint64_t *)list->ptr)[j] : rows[i].pid == ((uint32_t *)list->ptr)[j]) {
				picked[npicked++] = i;
				break;
			}
	if (npicked == 0)
		r->r.netErrCode = NO_DATA_ERROR;
	else
		r->r.pParam1 = ranking_result(r, rows, n, 0, 0, o->orderCalc == 1, picked, npicked);
	free(picked);
	free(rows);
}

API int Ranking_GetRankingByPIDListAsync(RankingOrder *pParam, CppArray *pList, uint64_t nexUniqueId, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_GETRANKINGBYPIDLIST);
	if (!r->r.netErrCode)
		get_ranking_by_list(r, pParam, pList, 0);
	return 1;
}

API int Ranking_GetRankingByUIDListAsync(RankingOrder *pParam, CppArray *pList, uint64_t nexUniqueId, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_GETRANKINGBYUIDLIST);
	if (!r->r.netErrCode)
		get_ranking_by_list(r, pParam, pList, 1);
	return 1;
}

/* The order the given score would take: one more than the rows that beat it. */
API int Ranking_GetApproxOrderAsync(RankingOrder *pParam, uint32_t principalId, uint64_t nexUniqueId, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_GETAPPROXORDER);
	Entry *rows, probe;
	int n, i;
	uint32_t *order;
	if (r->r.netErrCode)
		return 1;
	n = category_rows(pParam, pParam->category, &rows);
	if (n == 0) {
		r->r.netErrCode = NO_DATA_ERROR;
	} else {
		probe = rows[0];
		probe.score = pParam->score;
		probe.pid = 0;
		order = ralloc(r, 4);
		for (i = 0; i < n && better(&rows[i], &probe); i++)
			;
		*order = i + 1;
		r->r.pParam1 = order;
	}
	free(rows);
	return 1;
}

/* One value per requested flag, in bit order: total, sum, min, max, average. */
API int Ranking_GetStatsAsync(RankingOrder *pOrder, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_GETSTATS);
	Entry *rows;
	int n, i, k = 0, bit;
	double sum = 0, min = 0, max = 0, *v;
	if (r->r.netErrCode)
		return 1;
	n = category_rows(pOrder, pOrder->category, &rows);
	for (i = 0; i < n; i++) {
		sum += rows[i].score;
		if (i == 0 || rows[i].score < min) min = rows[i].score;
		if (i == 0 || rows[i].score > max) max = rows[i].score;
	}
	if (n == 0) {
		r->r.netErrCode = NO_DATA_ERROR;
	} else {
		CppArray *a = rarray(r, __builtin_popcount(pOrder->statsFlags & 31), sizeof(double), (void **)&v);
		for (bit = 0; bit < 5; bit++)
			if (pOrder->statsFlags & (1u << bit))
				v[k++] = bit == 0 ? n : bit == 1 ? sum : bit == 2 ? min : bit == 3 ? max : sum / n;
		r->r.pParam1 = a;
	}
	free(rows);
	return 1;
}

API int Ranking_UploadScoreAsync(RankingScore *pParam, uint64_t nexUniqueId, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_UPLOADSCORE);
	Entry e;
	int i;
	if (r->r.netErrCode)
		return 1;
	memset(&e, 0, sizeof(e));
	e.category = pParam->category;
	e.score = pParam->score;
	e.pid = own_pid();
	e.uid = nexUniqueId ? nexUniqueId : own_uid();
	e.param = pParam->param;
	e.group[0] = pParam->group0;
	e.group[1] = pParam->group1;
	e.orderBy = pParam->orderBy;
	for (i = 0; i < nentries; i++)
		if (entries[i].category == e.category && entries[i].pid == e.pid) {
			/* The normal mode keeps the better score; the other one always replaces it. */
			if (pParam->updateMode != 0 || better(&e, &entries[i]))
				entries[i] = e;
			return 1;
		}
	entries = realloc(entries, sizeof(Entry) * (nentries + 1));
	entries[nentries++] = e;
	return 1;
}

API int Ranking_DeleteScoreAsync(int useCategory, uint32_t category, uint64_t nexUniqueId, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_DELETESCORE);
	int i, j = 0;
	if (r->r.netErrCode)
		return 1;
	for (i = 0; i < nentries; i++)
		if (!(entries[i].pid == own_pid() && (!useCategory || entries[i].category == category)))
			entries[j++] = entries[i];
	if (j == nentries)
		r->r.netErrCode = NO_DATA_ERROR;
	nentries = j;
	return 1;
}

API int Ranking_ChangeAttributesAsync(ChangeAttrb *pParam, int useCategory, uint32_t category, uint64_t nexUniqueId, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_CHANGEATTRIBUTES);
	int i, found = 0;
	if (r->r.netErrCode)
		return 1;
	for (i = 0; i < nentries; i++)
		if (entries[i].pid == own_pid() && (!useCategory || entries[i].category == category)) {
			if (pParam->changeMask & 1) entries[i].group[0] = pParam->group0;
			if (pParam->changeMask & 2) entries[i].group[1] = pParam->group1;
			if (pParam->changeMask & 4) entries[i].param = pParam->param;
			found = 1;
		}
	if (!found)
		r->r.netErrCode = NO_DATA_ERROR;
	return 1;
}

API int Ranking_UploadCommonDataAsync(CppArray *pParam, uint64_t nexUniqueId, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_UPLOADCOMMONDATA);
	if (r->r.netErrCode)
		return 1;
	free(common);
	ncommon = list_copy(pParam, 1, (void **)&common);
	return 1;
}

API int Ranking_DeleteCommonDataAsync(uint64_t nexUniqueId, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_DELETECOMMONDATA);
	if (r->r.netErrCode)
		return 1;
	if (ncommon < 0)
		r->r.netErrCode = NO_DATA_ERROR;
	ncommon = -1;
	return 1;
}

API int Ranking_GetCommonDataAsync(uint64_t nexUniqueId, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_GETCOMMONDATA);
	if (r->r.netErrCode)
		return 1;
	if (ncommon < 0)
		r->r.netErrCode = NO_DATA_ERROR;
	else
		r->r.pParam1 = rbytes(r, common, ncommon);
	return 1;
}

/* The top rows of each category, one ranking result each. */
API int Ranking_GetCachedTopXRankingsAsync(CachedTopXParam *pParam, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_GETCACHEDTOPXRANKINGS);
	int i, n = pParam->categories->count;
	void **results;
	CppArray *a;
	if (r->r.netErrCode)
		return 1;
	a = rarray(r, n, sizeof(void *), (void **)&results);
	for (i = 0; i < n; i++) {
		const RankingOrder *o = (RankingOrder *)pParam->orders->ptr + (pParam->useOne ? 0 : i);
		Entry *rows;
		int nrows = category_rows(o, ((uint32_t *)pParam->categories->ptr)[i], &rows);
		results[i] = ranking_result(r, rows, nrows, o->offset, o->length, o->orderCalc == 1, NULL, 0);
		free(rows);
	}
	r->r.pParam1 = rwrap(r, a);
	return 1;
}

/* ---- ranking 2 ---- */
typedef struct { uint32_t category, score; uint64_t misc; } ScoreData2;
typedef struct { uint64_t nexUniqueId; CppArray *scores; } PutScoreParam2;
typedef struct { CppArray *userName; CppArray *binaryData; } CommonData2;
typedef struct { uint64_t nexUniqueId; CommonData2 *data; } PutCommonParam2;
typedef struct { uint64_t nexUniqueId; uint32_t principalId; uint32_t optionFlags; } GetCommonParam2;
typedef struct { uint64_t nexUniqueId; uint32_t principalId, category, offset, length, optionFlags; int32_t mode; } GetParam2;
typedef struct { uint32_t category, offset, length, optionFlags; } GetByListParam2;
typedef struct { GetByListParam2 *param; CppArray *pids; } GetByListOuter2;
typedef struct { uint64_t nexUniqueId; uint32_t principalId, rank, score; CommonData2 *commonData; } RankData2;
typedef struct { CppArray *rankDataList; uint32_t lowestRank, numEntries; } Info2;
typedef struct { uint32_t category, minScore, maxScore, lowestRank; int32_t scoreOrder; } CategorySetting2;

typedef struct { uint32_t category, score, pid; uint64_t misc, uid; } Entry2;
static Entry2 *entries2;
static int nentries2, hasCommon2;
static Str userName2;
static uint8_t *binary2;
static int nbinary2;

static int category_rows2(uint32_t category, Entry2 **out)
{
	int i, j, n = 0;
	Entry2 *rows = malloc(sizeof(Entry2) * (nentries2 + 1));
	for (i = 0; i < nentries2; i++)
		if (entries2[i].category == category)
			rows[n++] = entries2[i];
	for (i = 1; i < n; i++)
		for (j = i; j > 0 && rows[j].score < rows[j - 1].score; j--) {
			Entry2 t = rows[j]; rows[j] = rows[j - 1]; rows[j - 1] = t;
		}
	*out = rows;
	return n;
}

static CommonData2 *common_data2(Result *r, uint32_t pid)
{
	CommonData2 *c;
	if (!hasCommon2 || pid != own_pid())
		return NULL;
	c = ralloc(r, sizeof(CommonData2));
	c->userName = rstring(r, userName2);
	c->binaryData = rbytes(r, binary2, nbinary2);
	return c;
}

static Info2 *info2(Result *r, const Entry2 *rows, int n, int *picked, int npicked)
{
	Info2 *info = ralloc(r, sizeof(Info2));
	RankData2 *d;
	int i;
	info->rankDataList = rarray(r, npicked, sizeof(RankData2), (void **)&d);
	for (i = 0; i < npicked; i++) {
		const Entry2 *e = &rows[picked[i]];
		d[i].nexUniqueId = e->uid;
		d[i].principalId = e->pid;
		d[i].rank = picked[i] + 1;
		d[i].score = e->score;
		d[i].commonData = common_data2(r, e->pid);
	}
	info->lowestRank = n;
	info->numEntries = n;
	return info;
}

API int Ranking2_PutScoreAsync(PutScoreParam2 *pParam, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_RANKING2_PUTSCORE);
	int i, j;
	if (r->r.netErrCode)
		return 1;
	for (i = 0; i < pParam->scores->count; i++) {
		ScoreData2 *s = (ScoreData2 *)pParam->scores->ptr + i;
		for (j = 0; j < nentries2 && !(entries2[j].category == s->category && entries2[j].pid == own_pid()); j++)
			;
		if (j == nentries2)
			entries2 = realloc(entries2, sizeof(Entry2) * ++nentries2);
		entries2[j].category = s->category;
		entries2[j].score = s->score;
		entries2[j].misc = s->misc;
		entries2[j].pid = own_pid();
		entries2[j].uid = pParam->nexUniqueId ? pParam->nexUniqueId : own_uid();
	}
	return 1;
}

API int Ranking2_PutCommonDataAsync(PutCommonParam2 *pParam, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_RANKING2_PUTCOMMONDATA);
	if (r->r.netErrCode)
		return 1;
	str_free(&userName2);
	free(binary2);
	userName2 = str_copy(pParam->data->userName);
	nbinary2 = list_copy(pParam->data->binaryData, 1, (void **)&binary2);
	hasCommon2 = 1;
	return 1;
}

API int Ranking2_GetCommonDataAsync(GetCommonParam2 *pParam, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_RANKING2_GETCOMMONDATA);
	if (r->r.netErrCode)
		return 1;
	r->r.pParam1 = common_data2(r, pParam->principalId ? pParam->principalId : own_pid());
	if (!r->r.pParam1)
		r->r.netErrCode = NO_DATA_ERROR;
	return 1;
}

API int Ranking2_DeleteCommonDataAsync(uint64_t nexUniqueId, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_RANKING2_DELETECOMMONDATA);
	if (!r->r.netErrCode)
		hasCommon2 = 0;
	return 1;
}

API int Ranking2_GetRankingAsync(GetParam2 *p, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_RANKING2_GETRANKING);
	Entry2 *rows;
	int n, i, first = p->offset, npicked = 0, *picked;
	if (r->r.netErrCode)
		return 1;
	n = category_rows2(p->category, &rows);
	picked = malloc(sizeof(int) * (n + 1));
	if (p->mode == MODE_NEAR) {
		uint32_t pid = p->principalId ? p->principalId : own_pid();
		for (i = 0; i < n && rows[i].pid != pid; i++)
			;
		first = i < n ? i - (int)p->length / 2 : n;
		if (first < 0)
			first = 0;
	}
	for (i = first; i < n && npicked < (int)p->length; i++)
		picked[npicked++] = i;
	if (n == 0)
		r->r.netErrCode = NO_DATA_ERROR;
	else
		r->r.pParam1 = info2(r, rows, n, picked, npicked);
	free(picked);
	free(rows);
	return 1;
}

API int Ranking2_GetRankingByListAsync(GetByListOuter2 *pParam, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_RANKING2_GETRANKINGBYLISTPARAM);
	Entry2 *rows;
	int n, i, j, npicked = 0, *picked;
	if (r->r.netErrCode)
		return 1;
	n = category_rows2(pParam->param->category, &rows);
	picked = malloc(sizeof(int) * (n + 1));
	for (i = 0; i < n; i++)
		for (j = 0; j < pParam->pids->count; j++)
			if (rows[i].pid == ((uint32_t *)pParam->pids->ptr)[j]) {
				picked[npicked++] = i;
				break;
			}
	if (npicked == 0)
		r->r.netErrCode = NO_DATA_ERROR;
	else
		r->r.pParam1 = info2(r, rows, n, picked, npicked);
	free(picked);
	free(rows);
	return 1;
}

API int Ranking2_GetCategorySettingAsync(uint32_t category, uint32_t asyncId, int timeOut)
{
	Result *r = accept_request(asyncId, WUNP_ASYNCRESULT_NUM_RANKING2_GETCATEGORYSETTING);
	Entry2 *rows;
	CategorySetting2 *s;
	int n;
	if (r->r.netErrCode)
		return 1;
	n = category_rows2(category, &rows);
	if (n == 0) {
		r->r.netErrCode = NO_DATA_ERROR;
	} else {
		s = ralloc(r, sizeof(CategorySetting2));
		s->category = category;
		s->minScore = rows[0].score;
		s->maxScore = rows[n - 1].score;
		s->lowestRank = n;
		s->scoreOrder = 0;
		r->r.pParam1 = s;
	}
	free(rows);
	return 1;
}
