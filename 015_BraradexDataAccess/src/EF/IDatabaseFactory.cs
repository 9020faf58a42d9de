/*
 * Contract for a disposable source of the EF context.
 */
using System;

namespace Braradex.DataAccess.EF
{
  public  interface IDatabaseFactory : IDisposable
    {
        EFDBContext Get();
       
    }
}
