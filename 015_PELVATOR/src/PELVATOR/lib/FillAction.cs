/*
 * Combinable bit flags; each value is a distinct power of two, so OR-ed values stay separable.
 */
namespace PelvaTor
{
  using System;

  [Flags]
  public enum FillAction
  {
    None = 0,
    SaveEnabled = 1,
    InvoiceNumReset  = 2,
    GuidReset  = 4,
    CreateCreditNote  = 8,
    CreateTemplate  = 16,
    RunTemplate = 32,
    AddPostingEnabled = 64,
    CloneTransaction = 128,
    AddOrSavePostingEnabled = 256,
    InstantPayment = 512
  }
 }
