/*
 * Declares the contract for a 2026 1099-INT form that the data, form and print code share: Id plus
 * one read-write property per box. Text boxes are strings, money boxes decimal? and check boxes
 * bool?, and null means the box is empty. _1099_INT.ToFieldData reads this interface's properties
 * by reflection, so every member except Id becomes a template field named after it with "#"
 * appended. Renaming a member therefore renames the field it fills.
 */
namespace FireFormInterfaces.Forms2026
{
	/// <summary>
	/// A 1099-INT form of tax year 2026: one property per box, keyed by Id in the database.
	/// </summary>
	public interface I_1099_INT
	{
		/// <summary>
		/// Id is the database key, not a box, and it is the one member that gets no template field.
		/// </summary>
		long Id { get; set; }
		string PAYERS_TIN_ { get; set; }
		string PAYERS_firstname_ { get; set; }
		string PAYERS_lastname_ { get; set; }
		string PAYERS_name_1_ { get; set; }
		string PAYERS_street_address_1_ { get; set; }
		string PAYERS_street_address_2_ { get; set; }
		string PAYERS_city_ { get; set; }
		string PAYERS_state_ { get; set; }
		string PAYERS_postal_code_ { get; set; }
		string PAYERS_country_ { get; set; }
		string PAYERS_telephone_no_ { get; set; }
		string Payer_email_ { get; set; }
		string PAYERS_contact_name_ { get; set; }
		string RECIPIENTS_TIN_ { get; set; }
		string RECIPIENTS_first_name_ { get; set; }
		string RECIPIENTS_middle_ { get; set; }
		string RECIPIENTS_last_name_ { get; set; }
		string RECIPIENTS_suffix_ { get; set; }
		string RECIPIENTS_businessname_ { get; set; }
		string RECIPIENTS_street_address_1_ { get; set; }
		string RECIPIENTS_street_address_2_ { get; set; }
		string RECIPIENTS_city_ { get; set; }
		string RECIPIENTS_state_ { get; set; }
		string RECIPIENTS_country_ { get; set; }
		string RECIPIENTS_postal_code_ { get; set; }
		string Recipient_phone_ { get; set; }
		string Recipient_email_ { get; set; }
		string Payers_RTN_a_ { get; set; }
		decimal? Interest_income_ { get; set; }
		decimal? Early_withdrawal_penalty_ { get; set; }
		decimal? Interest_US_Savings_ { get; set; }
		decimal? Federal_tax_withheld_ { get; set; }
		decimal? Investment_expenses_ { get; set; }
		decimal? Foreign_tax_paid_ { get; set; }
		string Foreign_country_USPossession_ { get; set; }
		decimal? Tax_exempt_interest_ { get; set; }
		decimal? Bond_interest_ { get; set; }
		decimal? Market_discount_ { get; set; }
		decimal? Bond_premium_ { get; set; }
		decimal? Bond_treasury_obligations_ { get; set; }
		decimal? Bond_tax_exempt_bond_ { get; set; }
		string Tax_exempt_credit_CUSIP_ { get; set; }
		/// <summary>
		/// The two state rows, a and b, each have a filing flag, a state, an identification number
		/// and the tax withheld.
		/// </summary>
		bool? State_filing_a_ { get; set; }
		string StatePayers_state_a1_ { get; set; }
		string State_identification_a_ { get; set; }
		decimal? State_tax_withheld_a_ { get; set; }
		bool? State_filing_b_ { get; set; }
		string StatePayers_state_b1_ { get; set; }
		string State_identification_b_ { get; set; }
		decimal? State_tax_withheld_b_ { get; set; }
		string Account_number_ { get; set; }
		bool? FATCA_filing_requirement_ { get; set; }
		bool? _2nd_TIN_not_ { get; set; }
		bool? CORRECTED_ { get; set; }
		bool? VOID_ { get; set; }
	}
}
