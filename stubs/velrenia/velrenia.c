/*
 * Stand-in for the vendor's native library libVELRENIAApi64.dll and its
 * market-data server, which cannot be had here. It is not the vendor's code.
 * It exports the mdca_* functions that src/ApiEntry.cs binds and answers
 * from a data file on this machine: mdca_connection_start reads the file
 * whose path is given as the domain (format: README.md, stubs/velrenia/sample.txt).
 * Every callback is called synchronously, before the call returns.
 */
#include <errno.h>
#include <math.h>
#include <stdarg.h>
#include <stddef.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

enum
{
    BufferNotEnought = -11, UnsubscribeNotExist = -8, SubscribeDenied = -7, InvalidRId = -5,
    InvalidArgument = -4, SessionNotComplete = -3, SessionNotExist = -2, Fail = -1,
    Success = 0, SubscribeExist = 1
};
enum { Disconnected = 0, Connected = 1, LoginFailed = 2 };
enum { Snapshot = 0x1, Reconnect = 0x100 };
enum { Always = 0, LxGEn = 1, LExGn = 2 };

#pragma pack(push, 4)
typedef struct { int open_minute, close_minute; } tradesession_item;
typedef struct
{
    double scope_min, scope_max;
    int scope_mode, numerator, denominator, min_movement, show_denominator, show_min_movement;
} pricescale_item;
typedef struct { char abbr[24]; char name[48]; int order_type; } exchange_t;
typedef struct
{
    char exchange_abbr[24], abbr[24], name[36];
    int tradesession_count, pricescale_count;
    tradesession_item tradesessions[8];
    pricescale_item pricescales[16];
    char target_exch_code[24], target_comm_code[32];
    double contract_multiplier;
    char currency[8];
    double fee, transaction_tax;
    int board_lot, category;
    short utc;
} commodity_root_t;
typedef struct
{
    char exchange_abbr[24], code[32], name[96], comm_root_abbr[24];
    int delivery_ym, org_contract_date, create_date, settlement_date, notice_date1, notice_date2,
        expire_date, last_trading_day, category, board_lot;
    double strike_price;
    int category_condition;
} commodity_t;
typedef struct
{
    long long flag;
    int ts_state, trading_day;
    double upper_limit_price, lower_limit_price, settlement_price, pre_settlement_price, pre_close_price;
    unsigned int pre_open_interest;
    int reserve1;
    double close_price, reference_price;
} quot_basic_t;
typedef struct { void *exchange, *commodity, *basic, *deal, *depth, *deal_extra, *depth_extra; } quotation_ptr_t;
typedef struct { char *title, *date, *time, *version, *grades, *text; } announce_common_t;
typedef struct
{
    char *title, *condition, *exp_date, *version, *grades;
    char *x64_quote_download, *x64_trade_download, *x86_quote_download, *x86_trade_download, *text;
} announce_login_t;
typedef struct
{
    int error_code; const char *error_message;
    int exchange_count; exchange_t *exchanges;
    int root_count; commodity_root_t *roots;
    int commodity_count; commodity_t *commodities;
} commodity_response_t;
typedef struct { int error_code; const char *error_message; int commodity_count; commodity_t *commodities; } continuous_response_t;
typedef struct { int error_code; const char *error_message; int quotation_count; quotation_ptr_t *quotations; } quotation_response_t;
typedef struct
{
    unsigned int request_id;
    char exchange_abbr[24], commodity_code[32];
    int data_type, dock_mode, realtime, dock_value, condition, start_date, start_time, end_date, end_time;
} request_argument_t;
typedef struct { int error_code; const char *error_message; int resp_data_type; void *data; unsigned int count; } history_response_t;
typedef struct
{
    void (*connection_state)(int handle, int state, const char *description);
    void (*quotation_change)(int handle, const quotation_ptr_t *quotation, int state);
    void (*history_response)(int handle, const request_argument_t *argument, const history_response_t *response);
    void (*quotation_response)(int handle, unsigned int rid, const quotation_response_t *response);
    void (*commodity_response)(int handle, unsigned int rid, const commodity_response_t *response);
    void (*continuous_response)(int handle, unsigned int rid, const continuous_response_t *response);
    void (*announce_login)(int handle, int login_count, const announce_login_t *logins, int comm_count, const announce_common_t *comms);
    void (*announce_common)(int handle, int count, const announce_common_t *comms);
} listener_t;
#pragma pack(pop)

typedef struct
{
    listener_t listener;
    int handle, auto_reconnect, keep_subscribe, started, connected;
    char domain[1024], errmsg[1024];
    exchange_t *exchanges; int exchange_count;
    commodity_root_t *roots; int root_count;
    commodity_t *commodities; int commodity_count;
    quot_basic_t *basics; char *quoted, *subscribed;
    announce_login_t *logins; int login_count;
    announce_common_t *comms; int comm_count;
    unsigned int *history_ids; int history_count;
} session_t;

static session_t **sessions;
static int session_count;

static session_t *find_session(int handle)
{
    return handle >= 1 && handle <= session_count ? sessions[handle - 1] : NULL;
}

static const char *text_of(const char *s) { return s ? s : ""; }

static int set_error(session_t *s, int result, const char *format, ...)
{
    va_list args;
    va_start(args, format);
    vsnprintf(s->errmsg, sizeof s->errmsg, format, args);
    va_end(args);
    return result;
}

static void copy_text(char *dst, size_t size, const char *src)
{
    snprintf(dst, size, "%s", text_of(src));
}

static int matches(const char *want, const char *have) { return !want || !*want || strcmp(want, have) == 0; }

static void *grow(void *array, int count, size_t size)
{
    return realloc(array, (size_t)(count + 1) * size);
}

static void free_data(session_t *s)
{
    for (int i = 0; i < s->login_count; i++)
        for (char **p = &s->logins[i].title; p <= &s->logins[i].text; p++)
            free(*p);
    for (int i = 0; i < s->comm_count; i++)
        for (char **p = &s->comms[i].title; p <= &s->comms[i].text; p++)
            free(*p);
    free(s->exchanges); free(s->roots); free(s->commodities); free(s->basics); free(s->quoted);
    free(s->subscribed); free(s->logins); free(s->comms); free(s->history_ids);
    memset(&s->exchanges, 0, sizeof *s - offsetof(session_t, exchanges));
}

static int find_commodity(session_t *s, const char *exchange, const char *code)
{
    for (int i = 0; i < s->commodity_count; i++)
        if (matches(exchange, s->commodities[i].exchange_abbr) && strcmp(code, s->commodities[i].code) == 0)
            return i;
    return -1;
}

static exchange_t *find_exchange(session_t *s, const char *abbr)
{
    for (int i = 0; i < s->exchange_count; i++)
        if (strcmp(abbr, s->exchanges[i].abbr) == 0)
            return &s->exchanges[i];
    return NULL;
}

/* Splits a line at tabs in place; returns the number of fields. */
static int split(char *line, char **fields, int max, char sep)
{
    int n = 0;
    fields[n++] = line;
    for (char *p = line; *p && n < max; p++)
        if (*p == sep)
        {
            *p = '\0';
            fields[n++] = p + 1;
        }
    return n;
}

static void load_root(commodity_root_t *r, char **f)
{
    char *items[16], *parts[6];
    memset(r, 0, sizeof *r);
    copy_text(r->exchange_abbr, sizeof r->exchange_abbr, f[1]);
    copy_text(r->abbr, sizeof r->abbr, f[2]);
    copy_text(r->name, sizeof r->name, f[3]);
    r->category = atoi(f[4]);
    r->board_lot = atoi(f[5]);
    copy_text(r->currency, sizeof r->currency, f[6]);
    r->contract_multiplier = atof(f[7]);
    r->fee = atof(f[8]);
    r->transaction_tax = atof(f[9]);
    r->utc = (short)atoi(f[10]);
    int n = *f[11] ? split(f[11], items, 8, ',') : 0;
    for (int i = 0; i < n; i++)
        if (sscanf(items[i], "%d-%d", &r->tradesessions[i].open_minute, &r->tradesessions[i].close_minute) == 2)
            r->tradesession_count++;
    n = *f[12] ? split(f[12], items, 16, ',') : 0;
    for (int i = 0; i < n; i++)
    {
        pricescale_item *p = &r->pricescales[r->pricescale_count];
        if (split(items[i], parts, 6, ':') < 6)
            continue;
        p->scope_min = atof(parts[0]);
        p->scope_max = atof(parts[1]);
        p->scope_mode = atoi(parts[2]);
        p->numerator = atoi(parts[3]);
        p->show_denominator = p->denominator = atoi(parts[4]);
        p->show_min_movement = p->min_movement = atoi(parts[5]);
        r->pricescale_count++;
    }
}

static void load_quote(session_t *s, char **f)
{
    int i = find_commodity(s, f[1], f[2]);
    static const long long bits[] = { 0x2, 0x4, 0x8, 0x40, 0x400 };
    if (i < 0)
        return;
    quot_basic_t *q = &s->basics[i];
    double *prices[] = { NULL, &q->upper_limit_price, &q->lower_limit_price, &q->pre_close_price, &q->reference_price };
    memset(q, 0, sizeof *q);
    q->ts_state = 3;
    q->flag = 0x1;
    for (int k = 0; k < 5; k++)
    {
        if (!*f[3 + k])
            continue;
        q->flag |= bits[k];
        if (prices[k])
            *prices[k] = atof(f[3 + k]);
        else
            q->trading_day = atoi(f[3 + k]);
    }
    s->quoted[i] = 1;
}

static void load(session_t *s, FILE *file)
{
    char line[8192], *f[16];
    while (fgets(line, sizeof line, file))
    {
        line[strcspn(line, "\r\n")] = '\0';
        if (!*line || *line == '#')
            continue;
        int n = split(line, f, 16, '\t');
        for (int k = n; k < 16; k++)
            f[k] = "";
        if (strcmp(f[0], "E") == 0)
        {
            s->exchanges = grow(s->exchanges, s->exchange_count, sizeof *s->exchanges);
            exchange_t *e = &s->exchanges[s->exchange_count++];
            memset(e, 0, sizeof *e);
            copy_text(e->abbr, sizeof e->abbr, f[1]);
            copy_text(e->name, sizeof e->name, f[2]);
            e->order_type = atoi(f[3]);
        }
        else if (strcmp(f[0], "R") == 0)
        {
            s->roots = grow(s->roots, s->root_count, sizeof *s->roots);
            load_root(&s->roots[s->root_count++], f);
        }
        else if (strcmp(f[0], "C") == 0)
        {
            s->commodities = grow(s->commodities, s->commodity_count, sizeof *s->commodities);
            s->basics = grow(s->basics, s->commodity_count, sizeof *s->basics);
            s->quoted = grow(s->quoted, s->commodity_count, 1);
            s->subscribed = grow(s->subscribed, s->commodity_count, 1);
            s->quoted[s->commodity_count] = s->subscribed[s->commodity_count] = 0;
            commodity_t *c = &s->commodities[s->commodity_count++];
            memset(c, 0, sizeof *c);
            copy_text(c->exchange_abbr, sizeof c->exchange_abbr, f[1]);
            copy_text(c->code, sizeof c->code, f[2]);
            copy_text(c->name, sizeof c->name, f[3]);
            copy_text(c->comm_root_abbr, sizeof c->comm_root_abbr, f[4]);
            c->category = atoi(f[5]);
            c->delivery_ym = atoi(f[6]);
            c->last_trading_day = c->expire_date = atoi(f[7]);
            c->strike_price = atof(f[8]);
            c->category_condition = atoi(f[9]);
            c->board_lot = 1;
        }
        else if (strcmp(f[0], "Q") == 0)
            load_quote(s, f);
        else if (strcmp(f[0], "L") == 0 || strcmp(f[0], "A") == 0)
        {
            int login = f[0][0] == 'L';
            char **p;
            if (login)
            {
                s->logins = grow(s->logins, s->login_count, sizeof *s->logins);
                p = &s->logins[s->login_count++].title;
            }
            else
            {
                s->comms = grow(s->comms, s->comm_count, sizeof *s->comms);
                p = &s->comms[s->comm_count++].title;
            }
            for (int k = 0; k < (login ? 10 : 6); k++)
                p[k] = strdup(f[1 + k]);
        }
    }
}

static void send_quotation(session_t *s, int i, int state)
{
    quotation_ptr_t q = { 0 };
    q.exchange = find_exchange(s, s->commodities[i].exchange_abbr);
    q.commodity = &s->commodities[i];
    q.basic = s->quoted[i] ? &s->basics[i] : NULL;
    if (s->listener.quotation_change)
        s->listener.quotation_change(s->handle, &q, state);
}

static void notify_state(session_t *s, int state, const char *description)
{
    if (s->listener.connection_state)
        s->listener.connection_state(s->handle, state, description);
}

static void login(session_t *s, int again)
{
    s->connected = 1;
    notify_state(s, Connected, "connected");
    if (s->listener.announce_login)
        s->listener.announce_login(s->handle, s->login_count, s->logins, s->comm_count, s->comms);
    if (s->listener.announce_common)
        s->listener.announce_common(s->handle, s->comm_count, s->comms);
    for (int i = 0; again && i < s->commodity_count; i++)
        if (s->subscribed[i] && s->keep_subscribe)
            send_quotation(s, i, Snapshot | Reconnect);
        else
            s->subscribed[i] = 0;
}

static void disconnect(session_t *s, const char *description)
{
    s->connected = 0;
    notify_state(s, Disconnected, description);
}

#define SESSION(need)                                                      \
    session_t *s = find_session(handle);                                   \
    if (!s)                                                                \
        return SessionNotExist;                                            \
    if (!s->need)                                                          \
        return set_error(s, SessionNotComplete, "session is not connected")

long long mdca_version(void) { return 0x00010000; }
int mdca_initial(void) { return 1; }
int mdca_terminal(void) { return 1; }

int mdca_connection_create(const listener_t *listener, int auto_reconnect, int keep_subscribe)
{
    session_t *s = calloc(1, sizeof *s);
    s->listener = *listener;
    s->auto_reconnect = auto_reconnect;
    s->keep_subscribe = keep_subscribe;
    sessions = grow(sessions, session_count, sizeof *sessions);
    sessions[session_count++] = s;
    return s->handle = session_count;
}

int mdca_connection_start(int handle, const char *domain, const char *id, const char *password, const char *svcid, const char *ver)
{
    session_t *s = find_session(handle);
    if (!s)
        return SessionNotExist;
    if (!*text_of(id) || !*text_of(password))
    {
        set_error(s, Fail, "login failed: empty id or password");
        notify_state(s, LoginFailed, s->errmsg);
        return Fail;
    }
    FILE *file = fopen(text_of(domain), "r");
    if (!file)
    {
        set_error(s, Fail, "cannot read %s: %s", text_of(domain), strerror(errno));
        notify_state(s, Disconnected, s->errmsg);
        return Fail;
    }
    free_data(s);
    load(s, file);
    fclose(file);
    copy_text(s->domain, sizeof s->domain, domain);
    s->started = 1;
    login(s, 0);
    return Success;
}

int mdca_connection_close(int handle)
{
    SESSION(connected);
    disconnect(s, "closed");
    memset(s->subscribed, 0, (size_t)s->commodity_count);
    return Success;
}

int mdca_connection_autoreconnect(int handle, int auto_reconnect)
{
    SESSION(handle);
    s->auto_reconnect = auto_reconnect;
    return Success;
}

int mdca_connection_reconnect(int handle)
{
    SESSION(started);
    if (s->connected)
        disconnect(s, "reconnect");
    login(s, 1);
    return Success;
}

int mdca_do_error_close(int handle)
{
    SESSION(connected);
    disconnect(s, "network error");
    if (s->auto_reconnect)
        login(s, 1);
    return Success;
}

const char *mdca_get_last_errmsg(int handle)
{
    session_t *s = find_session(handle);
    return s ? s->errmsg : NULL;
}

const char *mdca_iplist_request(int handle)
{
    session_t *s = find_session(handle);
    return s ? s->domain : NULL;
}

/* Indexes of the commodities of root `root`, nearest DeliveryYM first; returns their count. */
static int continuous(session_t *s, const char *exchange, const char *root, int *order)
{
    int n = 0;
    for (int i = 0; i < s->commodity_count; i++)
    {
        if (!matches(exchange, s->commodities[i].exchange_abbr) || strcmp(text_of(root), s->commodities[i].comm_root_abbr) != 0)
            continue;
        int k = n++;
        for (; k > 0 && s->commodities[order[k - 1]].delivery_ym > s->commodities[i].delivery_ym; k--)
            order[k] = order[k - 1];
        order[k] = i;
    }
    return n;
}

const char *mdca_continuous_code_get(int handle, const char *exchange, const char *commodity)
{
    session_t *s = find_session(handle);
    if (!s)
        return NULL;
    int *order = malloc(sizeof(int) * (size_t)(s->commodity_count + 1));
    int n = continuous(s, exchange, commodity, order);
    const char *code = n > 0 ? s->commodities[order[0]].code : "";
    free(order);
    return code;
}

int mdca_continuous_request(int handle, unsigned int rid, const char *exchange, const char *commodity)
{
    SESSION(connected);
    int *order = malloc(sizeof(int) * (size_t)(s->commodity_count + 1));
    continuous_response_t r = { 0 };
    r.commodity_count = continuous(s, exchange, commodity, order);
    r.commodities = malloc(sizeof(commodity_t) * (size_t)(r.commodity_count + 1));
    for (int k = 0; k < r.commodity_count; k++)
        r.commodities[k] = s->commodities[order[k]];
    if (r.commodity_count == 0)
    {
        r.error_code = set_error(s, InvalidArgument, "no commodity of root %s", text_of(commodity));
        r.error_message = s->errmsg;
    }
    if (s->listener.continuous_response)
        s->listener.continuous_response(handle, rid, &r);
    free(r.commodities);
    free(order);
    return Success;
}

int mdca_commodity_request(int handle, unsigned int rid, const char *exchange, const char *commodity_root, const char *commodity)
{
    SESSION(connected);
    commodity_response_t r = { 0 };
    r.exchanges = malloc(sizeof(exchange_t) * (size_t)(s->exchange_count + 1));
    r.roots = malloc(sizeof(commodity_root_t) * (size_t)(s->root_count + 1));
    r.commodities = malloc(sizeof(commodity_t) * (size_t)(s->commodity_count + 1));
    if (*text_of(exchange) && !find_exchange(s, exchange))
    {
        r.error_code = set_error(s, InvalidArgument, "unknown exchange %s", exchange);
        r.error_message = s->errmsg;
    }
    else
    {
        for (int i = 0; i < s->exchange_count; i++)
            if (matches(exchange, s->exchanges[i].abbr))
                r.exchanges[r.exchange_count++] = s->exchanges[i];
        for (int i = 0; i < s->root_count; i++)
            if (matches(exchange, s->roots[i].exchange_abbr) && matches(commodity_root, s->roots[i].abbr))
                r.roots[r.root_count++] = s->roots[i];
        for (int i = 0; i < s->commodity_count; i++)
            if (matches(exchange, s->commodities[i].exchange_abbr) && matches(commodity_root, s->commodities[i].comm_root_abbr)
                && matches(commodity, s->commodities[i].code))
                r.commodities[r.commodity_count++] = s->commodities[i];
    }
    if (s->listener.commodity_response)
        s->listener.commodity_response(handle, rid, &r);
    free(r.exchanges);
    free(r.roots);
    free(r.commodities);
    return Success;
}

/* Indexes of the listed codes that the exchange has; returns their count. */
static int listed(session_t *s, const char *exchange, const char *commodity_list, int *found)
{
    char *list = strdup(text_of(commodity_list)), *codes[256];
    int n = split(list, codes, 256, ','), count = 0;
    for (int k = 0; k < n; k++)
    {
        int i = find_commodity(s, exchange, codes[k]);
        if (i >= 0)
            found[count++] = i;
    }
    free(list);
    return count;
}

int mdca_quotation_subscribe(int handle, const char *exchange, const char *commodity_list, int type_flag)
{
    SESSION(connected);
    int found[256], fresh = 0;
    int n = listed(s, exchange, commodity_list, found);
    if (n == 0)
        return set_error(s, SubscribeDenied, "no known commodity in %s", text_of(commodity_list));
    for (int k = 0; k < n; k++)
        if (!s->subscribed[found[k]])
        {
            s->subscribed[found[k]] = 1;
            send_quotation(s, found[k], Snapshot);
            fresh++;
        }
    return fresh ? Success : set_error(s, SubscribeExist, "already subscribed: %s", text_of(commodity_list));
}

int mdca_quotation_unsubscribe(int handle, const char *exchange, const char *commodity_list, int type_flag)
{
    SESSION(connected);
    int found[256], dropped = 0;
    int n = listed(s, exchange, commodity_list, found);
    for (int k = 0; k < n; k++)
    {
        dropped += s->subscribed[found[k]];
        s->subscribed[found[k]] = 0;
    }
    return dropped ? Success : set_error(s, UnsubscribeNotExist, "not subscribed: %s", text_of(commodity_list));
}

int mdca_quotation_request(int handle, unsigned int rid, const char *exchange, const char *commodity_list)
{
    SESSION(connected);
    int found[256];
    quotation_response_t r = { 0 };
    quotation_ptr_t quotations[256] = { 0 };
    r.quotation_count = listed(s, exchange, commodity_list, found);
    r.quotations = quotations;
    for (int k = 0; k < r.quotation_count; k++)
    {
        quotations[k].exchange = find_exchange(s, s->commodities[found[k]].exchange_abbr);
        quotations[k].commodity = &s->commodities[found[k]];
        quotations[k].basic = s->quoted[found[k]] ? &s->basics[found[k]] : NULL;
    }
    if (r.quotation_count == 0)
    {
        r.error_code = set_error(s, InvalidArgument, "no known commodity in %s", text_of(commodity_list));
        r.error_message = s->errmsg;
    }
    if (s->listener.quotation_response)
        s->listener.quotation_response(handle, rid, &r);
    return Success;
}

int mdca_history_request(int handle, const request_argument_t *argument)
{
    SESSION(connected);
    history_response_t r = { 0 };
    if (find_commodity(s, argument->exchange_abbr, argument->commodity_code) < 0)
    {
        r.error_code = set_error(s, InvalidArgument, "unknown commodity %s", argument->commodity_code);
        r.error_message = s->errmsg;
    }
    else
    {
        r.resp_data_type = argument->data_type;
        if (argument->realtime)
        {
            s->history_ids = grow(s->history_ids, s->history_count, sizeof *s->history_ids);
            s->history_ids[s->history_count++] = argument->request_id;
        }
    }
    if (s->listener.history_response)
        s->listener.history_response(handle, argument, &r);
    return Success;
}

int mdca_history_unsubscribe(int handle, unsigned int rid)
{
    SESSION(connected);
    for (int i = 0; i < s->history_count; i++)
        if (s->history_ids[i] == rid)
        {
            s->history_ids[i] = s->history_ids[--s->history_count];
            return Success;
        }
    return set_error(s, InvalidRId, "no realtime history request %u", rid);
}

/* The scale in force at a price (direction 0), just above it (1) or just below it (-1). */
static const pricescale_item *scale_at(int count, const pricescale_item *items, double price, int direction)
{
    for (int i = 0; i < count; i++)
    {
        const pricescale_item *p = &items[i];
        int mode = direction > 0 ? LExGn : direction < 0 ? LxGEn : p->scope_mode;
        if (p->scope_mode == Always
            || (mode == LxGEn && p->scope_min < price && price <= p->scope_max)
            || (mode == LExGn && p->scope_min <= price && price < p->scope_max))
            return p->denominator ? p : NULL;
    }
    return NULL;
}

static double tick_of(const pricescale_item *p) { return (double)p->min_movement * p->numerator / p->denominator; }

static int decimals_of(double tick)
{
    int d = 0;
    for (double scaled = tick; d < 10 && fabs(scaled - round(scaled)) > 1e-9; d++)
        scaled *= 10;
    return d;
}

static double rounded(double price, int decimals)
{
    double factor = pow(10, decimals);
    return round(price * factor) / factor;
}

static int format_price(int count, const pricescale_item *items, double price, char *text, size_t size)
{
    const pricescale_item *p = scale_at(count, items, price, 0);
    return p ? snprintf(text, size, "%.*f", decimals_of(tick_of(p)), price) : -1;
}

static int step(int count, const pricescale_item *items, double *price, int direction)
{
    const pricescale_item *p = scale_at(count, items, *price, direction);
    if (!p)
        return 0;
    *price = rounded(*price + direction * tick_of(p), decimals_of(tick_of(p)));
    return 1;
}

int mdca_string_price(int pricescale_count, const pricescale_item *items, const char *in_price, double *out_price)
{
    char *end;
    double price = strtod(text_of(in_price), &end);
    if (!*text_of(in_price) || *end || !scale_at(pricescale_count, items, price, 0))
        return InvalidArgument;
    *out_price = price;
    return Success;
}

int mdca_price_string(int pricescale_count, const pricescale_item *items, double price, char *io_buffer, int *out_size)
{
    char text[64];
    int length = format_price(pricescale_count, items, price, text, sizeof text);
    if (length < 0)
        return InvalidArgument;
    int room = *out_size;
    *out_size = length + 1;
    if (room < length + 1)
        return BufferNotEnought;
    memcpy(io_buffer, text, (size_t)length + 1);
    return Success;
}

int mdca_pricescale_offset(int pricescale_count, const pricescale_item *items, double *io_price, int tick_offset)
{
    double price = *io_price;
    if (!scale_at(pricescale_count, items, price, 0))
        return InvalidArgument;
    for (int k = 0; k < abs(tick_offset); k++)
        if (!step(pricescale_count, items, &price, tick_offset > 0 ? 1 : -1))
            return InvalidArgument;
    *io_price = price;
    return Success;
}

/* Every price from lower to upper, in a malloc'ed array; returns their count or -1. */
static int ladder(double lower, double upper, int count, const pricescale_item *items, double **values)
{
    int n = 0;
    double price = lower;
    if (!scale_at(count, items, price, 0))
        return -1;
    *values = NULL;
    while (price <= upper + 1e-9)
    {
        *values = grow(*values, n, sizeof **values);
        (*values)[n++] = price;
        if (!step(count, items, &price, 1))
            break;
    }
    return n;
}

int mdca_pricescale_values(double lower_limit_price, double upper_limit_price, int pricescale_count, const pricescale_item *items, int *out_count, double **out_point)
{
    double *values;
    int n = ladder(lower_limit_price, upper_limit_price, pricescale_count, items, &values);
    if (n < 0)
        return InvalidArgument;
    *out_count = n;
    *out_point = values ? values : malloc(1);
    return Success;
}

int mdca_pricescale_strings(double lower_limit_price, double upper_limit_price, int pricescale_count, const pricescale_item *items, int *out_count, char ***out_strings)
{
    double *values;
    int n = ladder(lower_limit_price, upper_limit_price, pricescale_count, items, &values);
    if (n < 0)
        return InvalidArgument;
    size_t size = sizeof(char *) * (size_t)n;
    for (int i = 0; i < n; i++)
        size += (size_t)format_price(pricescale_count, items, values[i], NULL, 0) + 1;
    char **strings = malloc(size + 1);
    char *text = (char *)(strings + n);
    for (int i = 0; i < n; i++)
    {
        strings[i] = text;
        text += format_price(pricescale_count, items, values[i], text, 64) + 1;
    }
    free(values);
    *out_count = n;
    *out_strings = strings;
    return Success;
}

void mdca_free(void *point)
{
    free(point);
}
