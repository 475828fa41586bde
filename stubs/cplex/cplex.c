/* Stand-in per IBM ILOG CPLEX Callable Library: solo le chiamate di CplexManager,
   la risoluzione vera e propria e' affidata a GLPK (glp_simplex, glp_intopt). */
#include <stdlib.h>
#include <glpk.h>
#include "ilcplex/cplex.h"

struct cpxenv { int unico; };
struct cpxlp { glp_prob *P; int mip; };

static struct cpxenv ambiente;

CPXENVptr CPXopenCPLEX(int *status_p)
{
    *status_p = 0;
    return &ambiente;
}

int CPXcloseCPLEX(CPXENVptr *env_p)
{
    *env_p = NULL;
    return 0;
}

CPXLPptr CPXcreateprob(CPXCENVptr env, int *status_p, const char *probname_str)
{
    CPXLPptr lp = malloc(sizeof *lp);
    lp->P = glp_create_prob();
    lp->mip = 0;
    glp_set_prob_name(lp->P, probname_str);
    *status_p = 0;
    return lp;
}

int CPXfreeprob(CPXCENVptr env, CPXLPptr *lp_p)
{
    glp_delete_prob((*lp_p)->P);
    free(*lp_p);
    *lp_p = NULL;
    return 0;
}

int CPXcopylp(CPXCENVptr env, CPXLPptr lp, int numcols, int numrows, int objsense,
              const double *objective, const double *rhs, const char *sense,
              const int *matbeg, const int *matcnt, const int *matind, const double *matval,
              const double *lb, const double *ub, const double *rngval)
{
    int i, j, k, nz = 0;
    int *ia, *ja;
    double *ar;

    glp_set_obj_dir(lp->P, objsense == CPX_MAX ? GLP_MAX : GLP_MIN);

    // righe: tipo del vincolo dal sense, termine noto da rhs
    if (numrows > 0)
        glp_add_rows(lp->P, numrows);
    for (i = 0; i < numrows; i++)
    {
        if (sense[i] == 'E')
            glp_set_row_bnds(lp->P, i + 1, GLP_FX, rhs[i], rhs[i]);
        else if (sense[i] == 'L')
            glp_set_row_bnds(lp->P, i + 1, GLP_UP, 0, rhs[i]);
        else
            glp_set_row_bnds(lp->P, i + 1, GLP_LO, rhs[i], 0);
    }

    // colonne: costo e bounds, CPX_INFBOUND = nessun limite
    if (numcols > 0)
        glp_add_cols(lp->P, numcols);
    for (j = 0; j < numcols; j++)
    {
        int basso = lb[j] > -CPX_INFBOUND, alto = ub[j] < CPX_INFBOUND;
        int tipo = basso && alto ? (lb[j] == ub[j] ? GLP_FX : GLP_DB)
                 : basso ? GLP_LO : alto ? GLP_UP : GLP_FR;
        glp_set_obj_coef(lp->P, j + 1, objective[j]);
        glp_set_col_bnds(lp->P, j + 1, tipo, lb[j], ub[j]);
        nz += matcnt[j];
    }

    // matrice per colonne -> triple (riga, colonna, valore) con indici da 1
    ia = malloc((nz + 1) * sizeof *ia);
    ja = malloc((nz + 1) * sizeof *ja);
    ar = malloc((nz + 1) * sizeof *ar);
    nz = 0;
    for (j = 0; j < numcols; j++)
    {
        for (k = matbeg[j]; k < matbeg[j] + matcnt[j]; k++)
        {
            nz++;
            ia[nz] = matind[k] + 1;
            ja[nz] = j + 1;
            ar[nz] = matval[k];
        }
    }
    glp_load_matrix(lp->P, nz, ia, ja, ar);
    free(ia);
    free(ja);
    free(ar);
    return 0;
}

int CPXcopyctype(CPXCENVptr env, CPXLPptr lp, const char *xctype)
{
    int j;
    for (j = 0; j < glp_get_num_cols(lp->P); j++)
        glp_set_col_kind(lp->P, j + 1, xctype[j] == 'B' ? GLP_BV : xctype[j] == 'I' ? GLP_IV : GLP_CV);
    return 0;
}

int CPXlpopt(CPXCENVptr env, CPXLPptr lp)
{
    glp_smcp parm;
    glp_init_smcp(&parm);
    parm.msg_lev = GLP_MSG_ERR;
    lp->mip = 0;
    glp_simplex(lp->P, &parm);
    return 0;
}

int CPXmipopt(CPXCENVptr env, CPXLPptr lp)
{
    glp_iocp parm;
    CPXlpopt(env, lp); // rilassamento continuo, glp_intopt parte dalla sua base ottima
    lp->mip = 1;
    if (glp_get_status(lp->P) == GLP_OPT)
    {
        glp_init_iocp(&parm);
        parm.msg_lev = GLP_MSG_ERR;
        glp_intopt(lp->P, &parm);
    }
    return 0;
}

int CPXgetstat(CPXCENVptr env, CPXCLPptr lp)
{
    int stato = glp_get_status(lp->P);
    if (!lp->mip)
        return stato == GLP_OPT ? CPX_STAT_OPTIMAL : stato == GLP_NOFEAS ? CPX_STAT_INFEASIBLE
             : stato == GLP_UNBND ? CPX_STAT_UNBOUNDED : 0;
    if (glp_mip_status(lp->P) == GLP_OPT)
        return CPXMIP_OPTIMAL;
    if (glp_mip_status(lp->P) == GLP_NOFEAS || stato == GLP_NOFEAS)
        return CPXMIP_INFEASIBLE;
    return stato == GLP_UNBND ? CPXMIP_INForUNBD : 0;
}

// c'e' una soluzione ottima da leggere?
static int ottimo(CPXCENVptr env, CPXCLPptr lp)
{
    return CPXgetstat(env, lp) == (lp->mip ? CPXMIP_OPTIMAL : CPX_STAT_OPTIMAL);
}

int CPXgetobjval(CPXCENVptr env, CPXCLPptr lp, double *objval_p)
{
    if (!ottimo(env, lp))
        return CPXERR_NO_SOLN;
    *objval_p = lp->mip ? glp_mip_obj_val(lp->P) : glp_get_obj_val(lp->P);
    return 0;
}

int CPXgetx(CPXCENVptr env, CPXCLPptr lp, double *x, int begin, int end)
{
    int j;
    if (!ottimo(env, lp))
        return CPXERR_NO_SOLN;
    for (j = begin; j <= end; j++)
        x[j - begin] = lp->mip ? glp_mip_col_val(lp->P, j + 1) : glp_get_col_prim(lp->P, j + 1);
    return 0;
}

int CPXgetpi(CPXCENVptr env, CPXCLPptr lp, double *pi, int begin, int end)
{
    int i;
    if (!ottimo(env, lp))
        return CPXERR_NO_SOLN;
    for (i = begin; i <= end; i++)
        pi[i - begin] = glp_get_row_dual(lp->P, i + 1);
    return 0;
}
