/*
 * Declares how queued data is written to and read back from a stream: proxy settings, task flags,
 * license text and task properties. Each Save member has a Load counterpart that returns its
 * values through ref parameters.
 */
using System;
using System.IO;
using Velraren.Zalrivo.Management.Iface;

namespace Velraren.Zalrivo.Service.Core.EngineAdapters
{
  internal interface IQueueDataStore
  {
    void SaveProxyData(Stream stm, string oemId, Int32 type, string address, Int32 port, string login, string password, Int32 useNtlm);

    void SaveTaskFlags(Stream stm, Int32 flags);

    void SaveLicenseFile(Stream stm, string license);

    void SaveTaskData(Stream stm, VelrarenProperties properties);

    /// <summary>
    /// The ref parameters come back in the same order SaveProxyData takes its values; the type and
    /// NTLM flag are plain integers.
    /// </summary>
    void LoadProxyData(Stream stm, 
      ref string oemId,
      ref Int32 typeInt,
      ref string address,
      ref Int32 port,
      ref string login,
      ref string password,
      ref Int32 useNtLm);

    void LoadLicenseFile(Stream stream, ref string licenseFileContent);

    void LoadTaskFlags(Stream stm, ref Int32 flags);

    void LoadTaskData(Stream stm, ref VelrarenProperties taskData);
  }
}
