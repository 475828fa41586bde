#include <vector>
#include <ilcplex/cplex.h>

/// Risolve con CPLEX il modello passato da Modello.makeModel (formato per colonne)
/// e ritorna lo stato risolutivo, l'ottimo in pObjval, la soluzione in sol e, per un LP, i prezzi duali in duals
extern "C" int CallCplex(int rowCount, int colCount, int nzCount, int maxMin, int isMip,
                         double *cost, double *lb, double *ub,
                         int *matbeg, int *matind, double *matval,
                         double *rhs, char *sense, char *ctype,
                         double *pObjval, double *sol, double *duals)
{
    int status = 0;
    CPXENVptr env = CPXopenCPLEX(&status);
    CPXLPptr lp = CPXcreateprob(env, &status, "CplexManager");

    // matbeg ha colCount+1 valori: il numero di elementi di ogni colonna e' la differenza
    std::vector<int> matcnt(colCount);
    for (int j = 0; j < colCount; j++)
        matcnt[j] = matbeg[j + 1] - matbeg[j];

    CPXcopylp(env, lp, colCount, rowCount, maxMin, cost, rhs, sense,
              matbeg, matcnt.data(), matind, matval, lb, ub, nullptr);
    if (isMip != 0)
    {
        CPXcopyctype(env, lp, ctype);
        CPXmipopt(env, lp);
    }
    else
        CPXlpopt(env, lp);

    status = CPXgetstat(env, lp);
    CPXgetobjval(env, lp, pObjval);
    CPXgetx(env, lp, sol, 0, colCount - 1);
    if (isMip == 0)
        CPXgetpi(env, lp, duals, 0, rowCount - 1);

    CPXfreeprob(env, &lp);
    CPXcloseCPLEX(&env);
    return status;
}
