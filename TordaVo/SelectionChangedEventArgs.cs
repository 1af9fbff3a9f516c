/*
 * An EventArgs subclass that carries no data of its own.
 */
using System;

namespace TordaVo
{
    public class SelectionChangedEventArgs : EventArgs
    {

    }
}
