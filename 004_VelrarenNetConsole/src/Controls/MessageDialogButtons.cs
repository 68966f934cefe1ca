/*
 * Lists the button sets a message dialog can offer: an OK and Cancel pair, or a Yes and No pair.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Velraren.Net.Console.Common;
using Velraren.Net.Console.Infrastructure.Commands;
using Velraren.Zalrivo.Model;

namespace Velraren.Net.Console.Controls
{
    public enum MessageDialogButtons
    {
        OkCancel,
        YesNo
    }
}
