/*
 * Three update modes, Automatic, Ask and Manual, which take the default underlying values 0, 1 and
 * 2.
 */
using System;
using Velraren.Net.Console.Common;
using Velraren.Net.Console.Infrastructure.Commands;
using Velraren.Net.Console.Infrastructure.Common;

namespace Velraren.Net.Console.Network.ViewModels
{
    public enum UpdateType
    {
        Automatic,
        Ask,
        Manual
    }

}
