/*
 * Declares an object identified by a settable Guid ObjectId.
 */
using System;

namespace Calnetro.Core.CommonBusiness.Dao.Contract
{
  public interface IDataObject
  {
    Guid ObjectId { get; set; }
  }
}
