/*
 * Holds one 2026 1099-INT form as plain settable properties and turns it into the field list that
 * the PDF print classes fill. Text boxes are strings, money boxes are decimal? and check boxes are
 * bool?, so an empty box stays null. ToFieldData walks the properties of I_1099_INT by reflection,
 * and FormatValue turns each value into template text. Program reads these forms from JSON and
 * hands them, cast to object, to the data and print classes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using FireFormInterfaces.Forms2026;

namespace FireFormData.Forms2026
{
	public class _1099_INT : I_1099_INT
	{
		/// <summary>
		/// Id is the database key. ToFieldData leaves it out, and Program copies only Id into fresh
		/// forms before loading them.
		/// </summary>
		public long Id { get; set; }
		public string PAYERS_TIN_ { get; set; }
		public string PAYERS_firstname_ { get; set; }
		public string PAYERS_lastname_ { get; set; }
		public string PAYERS_name_1_ { get; set; }
		public string PAYERS_street_address_1_ { get; set; }
		public string PAYERS_street_address_2_ { get; set; }
		public string PAYERS_city_ { get; set; }
		public string PAYERS_state_ { get; set; }
		public string PAYERS_postal_code_ { get; set; }
		public string PAYERS_country_ { get; set; }
		public string PAYERS_telephone_no_ { get; set; }
		public string Payer_email_ { get; set; }
		public string PAYERS_contact_name_ { get; set; }
		public string RECIPIENTS_TIN_ { get; set; }
		public string RECIPIENTS_first_name_ { get; set; }
		public string RECIPIENTS_middle_ { get; set; }
		public string RECIPIENTS_last_name_ { get; set; }
		public string RECIPIENTS_suffix_ { get; set; }
		public string RECIPIENTS_businessname_ { get; set; }
		public string RECIPIENTS_street_address_1_ { get; set; }
		public string RECIPIENTS_street_address_2_ { get; set; }
		public string RECIPIENTS_city_ { get; set; }
		public string RECIPIENTS_state_ { get; set; }
		public string RECIPIENTS_country_ { get; set; }
		public string RECIPIENTS_postal_code_ { get; set; }
		public string Recipient_phone_ { get; set; }
		public string Recipient_email_ { get; set; }
		public string Payers_RTN_a_ { get; set; }
		/// <summary>
		/// Amounts are nullable, so an empty box stays distinct from zero: null prints as "" and 0
		/// prints as "0.00".
		/// </summary>
		public decimal? Interest_income_ { get; set; }
		public decimal? Early_withdrawal_penalty_ { get; set; }
		public decimal? Interest_US_Savings_ { get; set; }
		public decimal? Federal_tax_withheld_ { get; set; }
		public decimal? Investment_expenses_ { get; set; }
		public decimal? Foreign_tax_paid_ { get; set; }
		public string Foreign_country_USPossession_ { get; set; }
		public decimal? Tax_exempt_interest_ { get; set; }
		public decimal? Bond_interest_ { get; set; }
		public decimal? Market_discount_ { get; set; }
		public decimal? Bond_premium_ { get; set; }
		public decimal? Bond_treasury_obligations_ { get; set; }
		public decimal? Bond_tax_exempt_bond_ { get; set; }
		public string Tax_exempt_credit_CUSIP_ { get; set; }
		/// <summary>
		/// A null flag and a false flag both render as empty; only true renders as "X".
		/// </summary>
		public bool? State_filing_a_ { get; set; }
		public string StatePayers_state_a1_ { get; set; }
		public string State_identification_a_ { get; set; }
		public decimal? State_tax_withheld_a_ { get; set; }
		public bool? State_filing_b_ { get; set; }
		public string StatePayers_state_b1_ { get; set; }
		public string State_identification_b_ { get; set; }
		public decimal? State_tax_withheld_b_ { get; set; }
		public string Account_number_ { get; set; }
		public bool? FATCA_filing_requirement_ { get; set; }
		public bool? _2nd_TIN_not_ { get; set; }
		public bool? CORRECTED_ { get; set; }
		public bool? VOID_ { get; set; }

		/// <summary>
		/// One field per form property (Id is no box of the form), named after the property with a
		/// trailing "#" that the print classes complete with the slot number on the page. Text is
		/// kept as it is, money gets two decimals, a true flag is "X", and null or false is empty.
		/// </summary>
		public List<FieldData> ToFieldData()
		{
			// The properties are read from the interface, not from this class, so a public
			// property added only here never reaches a template. Fields are matched by name, so
			// their order does not matter. For example, Interest_income_ = 1234.5 gives Name
			// "Interest_income_#" and Value "1234.50".
			return typeof(I_1099_INT).GetProperties()
				.Where(p => p.Name != nameof(Id))
				.Select(p => new FieldData { Name = p.Name + "#", Value = FormatValue(p.GetValue(this)) })
				.ToList();
		}

		private static string FormatValue(object value)
		{
			// GetValue boxes a Nullable<T> that has a value as the underlying type and a null one
			// as null. That is why the cases test decimal and bool, not decimal? or bool?.
			switch (value)
			{
				case decimal money:
					// The invariant culture always gives a point and no grouping, e.g. -3 gives
					// "-3.00".
					return money.ToString("0.00", CultureInfo.InvariantCulture);
				case bool flag:
					return flag ? "X" : "";
				default:
					// Every remaining property is a string, so the cast holds, and null becomes
					// "".
					return (string)value ?? "";
			}
		}
	}
}
