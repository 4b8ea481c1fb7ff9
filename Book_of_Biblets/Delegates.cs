/*
 * Declares the delegate signatures used for game events: most take a sender and EventArgs,
 * PageTurnedHandler takes a bool goBack, and EggHandler takes nothing.
 */
using System;

namespace Book_of_Biblets
{
    public delegate void EggHandler();

    public delegate void LeftHandLoweredHandler(object sender, EventArgs e);
    public delegate void LeftHandRaisedHandler(object sender, EventArgs e);
    public delegate void PageTurnedHandler(object sender, bool goBack);
    public delegate void RightHandLoweredHandler(object sender, EventArgs e);
    public delegate void RightHandRaisedHandler(object sender, EventArgs e);
    public delegate void brick_die(object sender);
}
