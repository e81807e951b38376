/*
 * Declares delegate types matching unmanaged firms-list and entities-list calls, each in a Beta
 * and a Prd form with identical signatures. Every delegate returns a bool, passes its result and
 * any error text back through ref object parameters, and takes a timeout in milliseconds as its
 * last argument.
 */
using System;


namespace TSAPI_PInvokeAdapter
{
    // C# Delegates of all unmanaged functions
    public delegate bool DotNet_GetFirmsListDelegateBeta(ref object firmsListOut,
                                                                ref object errorTextOut,
                                                                Int32 timeoutInMillseconds
                                                        );
    /// <summary>
    /// Same parameters as the Beta firms-list delegate above.
    /// </summary>
    public delegate bool DotNet_GetFirmsListDelegatePrd(ref object firmsListOut,
                                                                ref object errorTextOut,
                                                                Int32 timeoutInMillseconds
                                                           );
    /// <summary>
    /// Adds a firm name and the two integers priceNum and entityTypeIn ahead of the timeout.
    /// </summary>
    public delegate bool DotNet_GetEntitiesListDelegateBeta(ref object entitiesListOut,
                                                                ref object errorTextOut,
                                                                 string firmIn,
                                                                 Int32 priceNum,
                                                                 Int32 entityTypeIn,
                                                                 Int32 timeoutInMillseconds
                                                             );
    /// <summary>
    /// Matches the Beta entities-list delegate above.
    /// </summary>
    public delegate bool DotNet_GetEntitiesListDelegatePrd(ref object entitiesListOut,
                                                                ref object errorTextOut,
                                                                 string firmIn,
                                                                 Int32 priceNum,
                                                                 Int32 entityTypeIn,
                                                                 Int32 timeoutInMillseconds
                                                             );

}
