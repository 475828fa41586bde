/* Stand-in per IBM ILOG CPLEX Callable Library (commerciale, non disponibile qui):
   dichiara solo le funzioni, i tipi e i codici di stato che CplexManager usa.
   L'implementazione (cplex.c) passa la risoluzione a GLPK. */
#ifndef CPLEX_STUB_H
#define CPLEX_STUB_H

#ifdef __cplusplus
extern "C" {
#endif

#define CPX_INFBOUND 1.0E+20
#define CPX_MAX -1

/* codici di stato: LP */
#define CPX_STAT_OPTIMAL 1
#define CPX_STAT_INFEASIBLE 2
#define CPX_STAT_UNBOUNDED 3
/* codici di stato: MIP */
#define CPXMIP_OPTIMAL 101
#define CPXMIP_INFEASIBLE 103
#define CPXMIP_INForUNBD 119

#define CPXERR_NO_SOLN 1217

typedef struct cpxenv *CPXENVptr;
typedef const struct cpxenv *CPXCENVptr;
typedef struct cpxlp *CPXLPptr;
typedef const struct cpxlp *CPXCLPptr;

CPXENVptr CPXopenCPLEX(int *status_p);
int CPXcloseCPLEX(CPXENVptr *env_p);
CPXLPptr CPXcreateprob(CPXCENVptr env, int *status_p, const char *probname_str);
int CPXfreeprob(CPXCENVptr env, CPXLPptr *lp_p);
int CPXcopylp(CPXCENVptr env, CPXLPptr lp, int numcols, int numrows, int objsense,
              const double *objective, const double *rhs, const char *sense,
              const int *matbeg, const int *matcnt, const int *matind, const double *matval,
              const double *lb, const double *ub, const double *rngval);
int CPXcopyctype(CPXCENVptr env, CPXLPptr lp, const char *xctype);
int CPXlpopt(CPXCENVptr env, CPXLPptr lp);
int CPXmipopt(CPXCENVptr env, CPXLPptr lp);
int CPXgetstat(CPXCENVptr env, CPXCLPptr lp);
int CPXgetobjval(CPXCENVptr env, CPXCLPptr lp, double *objval_p);
int CPXgetx(CPXCENVptr env, CPXCLPptr lp, double *x, int begin, int end);
int CPXgetpi(CPXCENVptr env, CPXCLPptr lp, double *pi, int begin, int end);

#ifdef __cplusplus
}
#endif

#endif
