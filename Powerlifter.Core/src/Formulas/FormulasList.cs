using System;
using Powerlifter.Rules;
using FormulaKey = System.String;

namespace Powerlifter.Formulas
{
}
