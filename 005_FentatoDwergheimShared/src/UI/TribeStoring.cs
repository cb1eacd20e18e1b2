/*
 * Local tribe storage: save and load, an existence check and the UTC modification time of the
 * stored tribe.
 */
using Fentato.Dwergheim.Models;
using System;

namespace Fentato.Dwergheim.Shared.UI
{
    public interface TribeStoring
    {
        StoriedTribeState LocalTribe { get; }
        bool DoesTribeExist { get; }
        string SaveTribe(StoriedTribeState tribe);
        string LoadTribe();
        DateTime GetModifiedDateUtc();
    }
}
