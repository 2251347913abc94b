/* Stand-in for the grading engine (SitesDLLWrapper.dll / SITESWrapperx86.dll), which cannot be had.
   Only the two entry points the add-in calls, with the marshalling of EPSharedExternal.cs:
   arrays of Eps_Point (double x, y, z), BaseLine (start and end point) and BaseArc (start, end and
   radius point, radius, delta, direction -1 = clockwise, 1 = counter-clockwise), a leg order of
   0 = line and 1 = arc, and output arrays that the engine owns: the add-in reads them right after
   the call and never frees them, so each call frees the arrays of the call before.

   The leg is sampled (lines every linear interval, arcs every radial interval in degrees or every
   arc point interval, whichever is shorter). At each sample the edges lie at their offset widths,
   the left one along the left normal, at the leg's elevation plus their edge adjustment. From each
   edge a slope runs outward until it meets the existing ground, which is a Delaunay triangulation
   of the given points: up at 1/cut slope where the ground is above the edge, down at 1/fill slope
   where it is below. Left lines run along the leg and right lines back, so that joined they go
   round the graded area. The side codes of the projected inner slopes are already carried by the
   edge elevations the add-in passes, so both sides are graded by the one rule, but for code 1 (a
   parking lot's closed outline): its inside is not graded, the inner catch line stays on the edge. */
#include <math.h>
#include <stdlib.h>
#include <string.h>

typedef struct { double x, y, z; } Pnt;                                   /* Eps_Point */
typedef struct { Pnt s, e; } Line;                                        /* BaseLine */
typedef struct { Pnt s, e, c; double radius, delta; int dir; } Arc;       /* BaseArc */

#define EPS 1e-9

/* ---- existing ground: Delaunay triangulation (Bowyer-Watson) ---- */
typedef struct { int v[3]; double cx, cy, r2; } Tri;
typedef struct { Pnt *p; int np; Tri *t; int nt; } Ground;

static void circum(const Pnt *p, Tri *t)
{
    const Pnt *a = &p[t->v[0]], *b = &p[t->v[1]], *c = &p[t->v[2]];
    double d = 2 * (a->x * (b->y - c->y) + b->x * (c->y - a->y) + c->x * (a->y - b->y));
    double a2 = a->x * a->x + a->y * a->y, b2 = b->x * b->x + b->y * b->y, c2 = c->x * c->x + c->y * c->y;
    if (fabs(d) < 1e-300) { t->cx = t->cy = 0; t->r2 = HUGE_VAL; return; }
    t->cx = (a2 * (b->y - c->y) + b2 * (c->y - a->y) + c2 * (a->y - b->y)) / d;
    t->cy = (a2 * (c->x - b->x) + b2 * (a->x - c->x) + c2 * (b->x - a->x)) / d;
    t->r2 = (a->x - t->cx) * (a->x - t->cx) + (a->y - t->cy) * (a->y - t->cy);
}

static void ground_build(Ground *g, const Pnt *pts, int n)
{
    int i, j, k, cap;
    double minx = HUGE_VAL, miny = HUGE_VAL, maxx = -HUGE_VAL, maxy = -HUGE_VAL, span;
    g->p = malloc((n + 3) * sizeof(Pnt));
    g->np = 0;
    g->t = NULL;
    g->nt = 0;
    for (i = 0; i < n; i++)
    {
        for (j = 0; j < g->np; j++)
            if (fabs(g->p[j].x - pts[i].x) < 1e-7 && fabs(g->p[j].y - pts[i].y) < 1e-7) break;
        if (j < g->np) continue;                 /* one elevation per plan position */
        g->p[g->np++] = pts[i];
        if (pts[i].x < minx) minx = pts[i].x;
        if (pts[i].y < miny) miny = pts[i].y;
        if (pts[i].x > maxx) maxx = pts[i].x;
        if (pts[i].y > maxy) maxy = pts[i].y;
    }
    if (g->np < 3) return;
    n = g->np;
    span = fmax(maxx - minx, maxy - miny) + 1;
    g->p[n] = (Pnt){ minx - 20 * span, miny - 20 * span, 0 };
    g->p[n + 1] = (Pnt){ maxx + 20 * span, miny - 20 * span, 0 };
    g->p[n + 2] = (Pnt){ (minx + maxx) / 2, maxy + 20 * span, 0 };
    cap = 2 * n + 16;
    g->t = malloc(cap * sizeof(Tri));
    g->t[0] = (Tri){ { n, n + 1, n + 2 } };
    circum(g->p, &g->t[0]);
    g->nt = 1;
    for (i = 0; i < n; i++)
    {
        const Pnt *q = &g->p[i];
        int ne = 0, nb = 0, (*edge)[2], *bl;
        char *bad = calloc(g->nt, 1);
        bl = malloc(g->nt * sizeof(int));
        for (j = 0; j < g->nt; j++)
            if ((q->x - g->t[j].cx) * (q->x - g->t[j].cx) + (q->y - g->t[j].cy) * (q->y - g->t[j].cy) < g->t[j].r2)
                bad[j] = 1, bl[nb++] = j;
        edge = malloc((3 * nb + 1) * sizeof *edge);
        for (j = 0; j < nb; j++)
            for (k = 0; k < 3; k++)
            {
                const Tri *t = &g->t[bl[j]];
                int a = t->v[k], b = t->v[(k + 1) % 3], m, l, shared = 0;
                for (m = 0; m < nb && !shared; m++)      /* an edge of two bad triangles goes */
                    for (l = 0; m != j && l < 3; l++)
                        if (g->t[bl[m]].v[l] == b && g->t[bl[m]].v[(l + 1) % 3] == a) { shared = 1; break; }
                if (!shared) { edge[ne][0] = a; edge[ne][1] = b; ne++; }
            }
        free(bl);
        for (j = 0, k = 0; j < g->nt; j++)
            if (!bad[j]) g->t[k++] = g->t[j];
        g->nt = k;
        if (g->nt + ne > cap)
        {
            cap = 2 * (g->nt + ne);
            g->t = realloc(g->t, cap * sizeof(Tri));
        }
        for (j = 0; j < ne; j++)                 /* counter-clockwise, as the bad ones were */
        {
            g->t[g->nt] = (Tri){ { edge[j][0], edge[j][1], i } };
            circum(g->p, &g->t[g->nt]);
            g->nt++;
        }
        free(edge);
        free(bad);
    }
    for (j = 0, k = 0; j < g->nt; j++)
        if (g->t[j].v[0] < n && g->t[j].v[1] < n && g->t[j].v[2] < n) g->t[k++] = g->t[j];
    g->nt = k;
}

/* The triangle's plane z = A + B x + C y; 0 if the triangle is flat in plan. */
static int plane(const Ground *g, const Tri *t, double *A, double *B, double *C)
{
    const Pnt *a = &g->p[t->v[0]], *b = &g->p[t->v[1]], *c = &g->p[t->v[2]];
    double ux = b->x - a->x, uy = b->y - a->y, vx = c->x - a->x, vy = c->y - a->y;
    double uz = b->z - a->z, vz = c->z - a->z, d = ux * vy - uy * vx;
    if (fabs(d) < 1e-12) return 0;
    *B = (uz * vy - uy * vz) / d;
    *C = (ux * vz - uz * vx) / d;
    *A = a->z - *B * a->x - *C * a->y;
    return 1;
}

/* The part t in [lo, hi] (t >= 0) of the ray o + t d inside the triangle; 0 if none. */
static int clip(const Ground *g, const Tri *t, double ox, double oy, double dx, double dy, double *lo, double *hi)
{
    *lo = 0;
    *hi = HUGE_VAL;
    for (int k = 0; k < 3; k++)
    {
        const Pnt *a = &g->p[t->v[k]], *b = &g->p[t->v[(k + 1) % 3]];
        double ex = b->x - a->x, ey = b->y - a->y, len = hypot(ex, ey);
        double c0 = (ex * (oy - a->y) - ey * (ox - a->x)) / len, c1 = (ex * dy - ey * dx) / len;
        if (fabs(c1) < EPS)
        {
            if (c0 < -1e-7) return 0;
        }
        else if (c1 > 0) *lo = fmax(*lo, -(c0 + 1e-7) / c1);
        else *hi = fmin(*hi, -(c0 + 1e-7) / c1);
    }
    return *lo <= *hi;
}

/* Ground elevation at (x, y); 0 if the point is off the ground. */
static int ground_z(const Ground *g, double x, double y, double *z)
{
    double lo, hi, A, B, C;
    for (int j = 0; j < g->nt; j++)
        if (clip(g, &g->t[j], x, y, 0, 0, &lo, &hi) && plane(g, &g->t[j], &A, &B, &C))
        {
            *z = A + B * x + C * y;
            return 1;
        }
    return 0;
}

/* Where the slope from the edge point e along the unit direction (dx, dy) meets the ground: up at
   1/cut where the ground is above the edge, down at 1/fill where it is below. A run of 0 is a
   vertical face. Off the ground the edge is its own catch point; a slope that leaves the ground
   before meeting it ends at the ground's edge; one run toward the centre c of an arc leg (NULL on a
   line) stops at that centre. */
static Pnt catch_point(const Ground *g, Pnt e, double dx, double dy, double cut, double fill, const Pnt *c)
{
    double z0, s, best = HUGE_VAL, far = 0, lo, hi, A, B, C, tc = c ? (c->x - e.x) * dx + (c->y - e.y) * dy : 0;
    if (!ground_z(g, e.x, e.y, &z0) || fabs(z0 - e.z) < EPS) return e;
    if (z0 > e.z && cut <= 0) return (Pnt){ e.x, e.y, z0 };
    if (z0 < e.z && fill <= 0) return (Pnt){ e.x, e.y, z0 };
    s = z0 > e.z ? 1 / cut : -1 / fill;
    for (int j = 0; j < g->nt; j++)
    {
        if (!clip(g, &g->t[j], e.x, e.y, dx, dy, &lo, &hi) || !plane(g, &g->t[j], &A, &B, &C)) continue;
        if (hi > far) far = hi;
        double g0 = A + B * e.x + C * e.y, gs = B * dx + C * dy, t;
        if (fabs(gs - s) < EPS) continue;
        t = (e.z - g0) / (gs - s);
        if (t >= 0 && t >= lo - 1e-7 && t <= hi + 1e-7 && t < best) best = t;
    }
    if (best == HUGE_VAL) best = far;
    if (tc > 0 && tc < best) best = tc;
    return (Pnt){ e.x + best * dx, e.y + best * dy, e.z + s * best };
}

/* ---- the leg: samples with position, elevation and left normal (mitred at vertices) ---- */
typedef struct { Pnt p; double nx, ny, scale; const Pnt *c; } Sample;   /* c: an arc's centre */
typedef struct { Sample *s; int n, cap; } Samples;

static void add_sample(Samples *ss, Pnt p, double tx, double ty, const Pnt *c)
{
    if (ss->n == ss->cap)
    {
        ss->cap = ss->cap ? 2 * ss->cap : 64;
        ss->s = realloc(ss->s, ss->cap * sizeof(Sample));
    }
    ss->s[ss->n++] = (Sample){ p, -ty, tx, 1, c };
}

/* Mitres the normal at a vertex between the incoming tangent (ix, iy) and the sample's own. */
static void mitre(Sample *sm, double ix, double iy)
{
    double nx = sm->nx - iy, ny = sm->ny + ix, len = hypot(nx, ny), c;
    if (len < 1e-9) return;
    nx /= len;
    ny /= len;
    c = nx * sm->nx + ny * sm->ny;
    if (c < 0.2) c = 0.2;
    sm->nx = nx;
    sm->ny = ny;
    sm->scale = 1 / c;
}

static void sample_leg(const Line *lines, int nl, const Arc *arcs, int na, const int *order,
                       double dLinear, double dRadial, double dArcPnt, Samples *ss)
{
    int il = 0, ia = 0, k, i, n;
    double ix = 0, iy = 0;                      /* tangent at the end of the previous piece */
    Pnt first = { 0 }, last = { 0 };
    for (k = 0; k < nl + na; k++)
    {
        int start = ss->n;
        if (order[k] == 0 && il < nl)
        {
            const Line *l = &lines[il++];
            double len = hypot(l->e.x - l->s.x, l->e.y - l->s.y), tx, ty;
            if (len < 1e-9) continue;
            tx = (l->e.x - l->s.x) / len;
            ty = (l->e.y - l->s.y) / len;
            n = dLinear > 0 ? (int)ceil(len / dLinear - 1e-9) : 1;
            if (n < 1) n = 1;
            for (i = 0; i < n; i++)
            {
                double f = (double)i / n;
                add_sample(ss, (Pnt){ l->s.x + f * (l->e.x - l->s.x), l->s.y + f * (l->e.y - l->s.y),
                                      l->s.z + f * (l->e.z - l->s.z) }, tx, ty, NULL);
            }
            last = l->e;
            if (start > 0) mitre(&ss->s[start], ix, iy);
            else first = l->s;
            ix = tx;
            iy = ty;
        }
        else if (order[k] == 1 && ia < na)
        {
            const Arc *a = &arcs[ia++];
            double r = hypot(a->s.x - a->c.x, a->s.y - a->c.y), a0 = atan2(a->s.y - a->c.y, a->s.x - a->c.x);
            double a1 = atan2(a->e.y - a->c.y, a->e.x - a->c.x), d = a->dir == -1 ? -1 : 1;
            double sweep = fmod(d * (a1 - a0) + 4 * M_PI, 2 * M_PI), step = HUGE_VAL;
            if (sweep < 1e-9) sweep = fabs(a->delta) > 1e-9 ? fabs(a->delta) : 2 * M_PI;
            if (r < 1e-9) continue;
            if (dRadial > 0) step = r * dRadial * M_PI / 180;
            if (dArcPnt > 0 && dArcPnt < step) step = dArcPnt;
            n = step < HUGE_VAL ? (int)ceil(r * sweep / step - 1e-9) : 1;
            if (n < 1) n = 1;
            for (i = 0; i < n; i++)
            {
                double f = (double)i / n, ang = a0 + d * f * sweep;
                add_sample(ss, (Pnt){ a->c.x + r * cos(ang), a->c.y + r * sin(ang), a->s.z + f * (a->e.z - a->s.z) },
                           -d * sin(ang), d * cos(ang), &a->c);
            }
            last = a->e;
            if (start > 0) mitre(&ss->s[start], ix, iy);
            else first = a->s;
            ix = -d * sin(a0 + d * sweep);
            iy = d * cos(a0 + d * sweep);
        }
    }
    if (ss->n == 0) return;
    add_sample(ss, last, ix, iy, ss->s[ss->n - 1].c);
    if (hypot(last.x - first.x, last.y - first.y) < 1e-6 && ss->n > 2)
    {                                           /* a closed leg mitres its closing vertex too */
        mitre(&ss->s[0], ix, iy);
        ss->s[ss->n - 1] = ss->s[0];
        ss->s[ss->n - 1].p = last;
    }
}

/* Offset of a sample by w along its left normal (w < 0 goes right), at elevation z. */
static Pnt offset(const Sample *sm, double w, double z)
{
    return (Pnt){ sm->p.x + sm->nx * w * sm->scale, sm->p.y + sm->ny * w * sm->scale, z };
}

/* ---- results: arrays owned by the engine until its next call ---- */
static void *g_aOut[5];

static void release(void)
{
    for (int i = 0; i < 5; i++)
    {
        free(g_aOut[i]);
        g_aOut[i] = NULL;
    }
}

/* Chains n points into n-1 lines (reversed when back is set), kept in output slot k. */
static Line *chain(const Pnt *p, int n, int back, int k, int *count)
{
    Line *l;
    *count = n > 1 ? n - 1 : 0;
    if (*count == 0) return NULL;
    l = g_aOut[k] = malloc(*count * sizeof(Line));
    for (int i = 0; i < *count; i++)
        l[i] = back ? (Line){ p[n - 1 - i], p[n - 2 - i] } : (Line){ p[i], p[i + 1] };
    return l;
}

void epl_CreateCutAndFillFromTopo(const unsigned short *strFileName, const Line *pLines, int nLineCount,
    const Arc *pArcs, int nArcCount, const int *pLegOrder, const Pnt *pPnts, int nPointCount,
    double dLinearInterval, double dRadialInterval, double dArcPointInterval,
    double dLeftOffsetWidth, double dRightOffsetWidth, double dBoulevardWidth,
    double dCutSlope, double dFillSlope, int nProjectInnerSlopes, double dSubgradeAdjustElev,
    int bIsCrownPresent, int bIsProjectLegToTopo, double dLeftEdgeAdjustElev, double dRightEdgeAdjustElev,
    double dLeftSubgradeAdjustElev, double dRightSubgradeAdjustElev,
    Pnt **aCutFillPoints, int *nNumCutFillPoints, Line **aLeftCatchLines, int *nNumLeftCatchLines,
    Line **aRightCatchLines, int *nNumRightCatchLines, Line **aLeftCutFillLines, int *nNumLeftCutFillLines,
    Line **aRightCutFillLines, int *nNumRightCutFillLines)
{
    Ground g;
    Samples ss = { 0 };
    Pnt *le, *re, *lc, *rc, *pts;
    int i, n, np = 0, inner = 0;               /* the side not graded: 1 left, -1 right */
    double area = 0;
    (void)strFileName;
    release();
    ground_build(&g, pPnts, pPnts ? nPointCount : 0);
    if (pLegOrder) sample_leg(pLines, nLineCount, pArcs, nArcCount, pLegOrder, dLinearInterval, dRadialInterval, dArcPointInterval, &ss);
    n = ss.n;
    if (nProjectInnerSlopes == 1 && n > 2 && hypot(ss.s[n - 1].p.x - ss.s[0].p.x, ss.s[n - 1].p.y - ss.s[0].p.y) < 1e-6)
    {
        for (i = 0; i + 1 < n; i++) area += ss.s[i].p.x * ss.s[i + 1].p.y - ss.s[i + 1].p.x * ss.s[i].p.y;
        inner = area > 0 ? 1 : -1;             /* counter-clockwise: the inside is on the left */
    }
    le = malloc((n + 1) * sizeof(Pnt));
    re = malloc((n + 1) * sizeof(Pnt));
    lc = malloc((n + 1) * sizeof(Pnt));
    rc = malloc((n + 1) * sizeof(Pnt));
    pts = g_aOut[0] = malloc((7 * n + 1) * sizeof(Pnt));
    for (i = 0; i < n; i++)
    {
        const Sample *sm = &ss.s[i];
        double zl = sm->p.z + dLeftEdgeAdjustElev, zr = sm->p.z + dRightEdgeAdjustElev;
        le[i] = offset(sm, dLeftOffsetWidth, zl);
        re[i] = offset(sm, -dRightOffsetWidth, zr);
        lc[i] = inner == 1 ? le[i] : catch_point(&g, le[i], sm->nx, sm->ny, dCutSlope, dFillSlope, sm->c);
        rc[i] = inner == -1 ? re[i] : catch_point(&g, re[i], -sm->nx, -sm->ny, dCutSlope, dFillSlope, sm->c);
        /* the cross-section: edges, boulevard lines at edge elevation, subgrade just inside them,
           and the crown at subgrade (or the leg itself when it is projected into the ground) */
        pts[np++] = le[i];
        pts[np++] = re[i];
        if (bIsCrownPresent) pts[np++] = (Pnt){ sm->p.x, sm->p.y, sm->p.z + dSubgradeAdjustElev };
        else if (bIsProjectLegToTopo) pts[np++] = sm->p;
        if (dLeftOffsetWidth - dBoulevardWidth > 0.01)
        {
            if (dBoulevardWidth > 0) pts[np++] = offset(sm, dLeftOffsetWidth - dBoulevardWidth, zl);
            pts[np++] = offset(sm, dLeftOffsetWidth - dBoulevardWidth - 0.01, zl + dSubgradeAdjustElev - dLeftSubgradeAdjustElev);
        }
        if (dRightOffsetWidth - dBoulevardWidth > 0.01)
        {
            if (dBoulevardWidth > 0) pts[np++] = offset(sm, -(dRightOffsetWidth - dBoulevardWidth), zr);
            pts[np++] = offset(sm, -(dRightOffsetWidth - dBoulevardWidth - 0.01), zr + dSubgradeAdjustElev - dRightSubgradeAdjustElev);
        }
    }
    *aCutFillPoints = np ? pts : NULL;
    *nNumCutFillPoints = np;
    *aLeftCatchLines = chain(lc, n, 0, 1, nNumLeftCatchLines);
    *aRightCatchLines = chain(rc, n, 1, 2, nNumRightCatchLines);
    *aLeftCutFillLines = chain(le, n, 0, 3, nNumLeftCutFillLines);
    *aRightCutFillLines = chain(re, n, 1, 4, nNumRightCutFillLines);
    free(le);
    free(re);
    free(lc);
    free(rc);
    free(ss.s);
    free(g.p);
    free(g.t);
}

void epl_CreateCatchLinesAndFeatureLinesFromTopo(const unsigned short *strFileName, const Line *pLines, int nLineCount,
    const Arc *pArcs, int nArcCount, const int *pLegOrder, const Pnt *pPnts, int nPointCount,
    double dLinearInterval, double dRadialInterval, double dArcPointInterval,
    double dCutSlope, double dFillSlope, int bProjectLeft,
    Line **aCatchLines, int *nNumCatchLines, Line **aFeatureLines, int *nNumFeatureLines)
{
    Ground g;
    Samples ss = { 0 };
    Pnt *fe, *ca;
    int i, n;
    double side = bProjectLeft ? 1 : -1;
    (void)strFileName;
    release();
    ground_build(&g, pPnts, pPnts ? nPointCount : 0);
    if (pLegOrder) sample_leg(pLines, nLineCount, pArcs, nArcCount, pLegOrder, dLinearInterval, dRadialInterval, dArcPointInterval, &ss);
    n = ss.n;
    fe = malloc((n + 1) * sizeof(Pnt));
    ca = malloc((n + 1) * sizeof(Pnt));
    for (i = 0; i < n; i++)
    {
        fe[i] = ss.s[i].p;
        ca[i] = catch_point(&g, fe[i], side * ss.s[i].nx, side * ss.s[i].ny, dCutSlope, dFillSlope, ss.s[i].c);
    }
    *aCatchLines = chain(ca, n, 0, 1, nNumCatchLines);
    *aFeatureLines = chain(fe, n, 0, 3, nNumFeatureLines);
    free(fe);
    free(ca);
    free(ss.s);
    free(g.p);
    free(g.t);
}
