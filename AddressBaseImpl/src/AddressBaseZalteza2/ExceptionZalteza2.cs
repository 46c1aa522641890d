/*
 * Defines a delegate type for methods that take one Exception and return nothing.
 */
using System;

namespace AddressBaseZalteza2
{

public delegate void ExceptionZalteza2(Exception exception);

} // namespace AddressBaseZalteza2
