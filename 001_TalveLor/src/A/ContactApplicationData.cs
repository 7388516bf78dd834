/*
 * Converts a contact between a tagged element tree and a flat set of fields, and orders two
 * contacts field by field. The constructor walks the direct children of a WbxmlNode and routes
 * each known tag to one field. Most tags copy their text, three hand the whole element to
 * ContactCategories, ContactChildren or MessageBody, and one is parsed as an unsigned number.
 * ToNode() goes the other way, emitting one child element per non-null field under a new root with
 * tag 29. CompareTo walks the fields in declaration order and returns -1, 0 or 1 at the first
 * field that differs. CompareWith lets callers holding only an IApplicationData reach CompareTo.
 */
using System;
using System.Globalization;
using TalveLor;

namespace A
{
	/// <summary>
	/// Holds one contact's fields as carried in a tagged element tree. Each field corresponds to
	/// exactly one tag. The constructor reads the fields, ToNode() writes them, and CompareTo
	/// orders two instances so that a result of 0 means no stored field differs.
	/// </summary>
	internal sealed class ContactApplicationData :
		IApplicationData,
		IComparable<ContactApplicationData>
	{
		// Properties
		internal string Anniversary;
		/// <summary>
		/// String fields hold element text as read, with no trimming, validation or conversion. A
		/// null field means no child set it, or the last child that set it had a null Text.
		/// </summary>
		internal string Birthday;
		/// <summary>
		/// These three hold nested objects built from whole child elements. ToNode() gets their
		/// elements back through ToItem(), and CompareTo defers to their own CompareTo, so how they
		/// read, write and order their content is decided inside those types.
		/// </summary>
		internal ContactCategories Categories;
		internal ContactChildren Children;
		internal MessageBody Body;
		internal string AssistantName;
		internal string AssistantPhoneNumber;
		internal string Business2PhoneNumber;
		internal string BusinessAddressCity;
		internal string BusinessPhoneNumber;
		internal string WebPage;
		internal string BusinessAddressCountry;
		internal string Department;
		internal string Email1Address;
		internal string Email2Address;
		internal string Email3Address;
		internal string BusinessFaxNumber;
		internal string FileAs;
		internal string Alias;
		internal string FirstName;
		internal string MiddleName;
		internal string HomeAddressCity;
		internal string HomeAddressCountry;
		internal string HomeFaxNumber;
		internal string HomePhoneNumber;
		internal string Home2PhoneNumber;
		internal string HomeAddressPostalCode;
		internal string HomeAddressState;
		internal string HomeAddressStreet;
		internal string MobilePhoneNumber;
		internal string Suffix;
		internal string CompanyName;
		internal string OtherAddressCity;
		internal string OtherAddressCountry;
		internal string CarPhoneNumber;
		internal string OtherAddressPostalCode;
		internal string OtherAddressState;
		internal string OtherAddressStreet;
		internal string PagerNumber;
		internal string Title;
		internal string BusinessAddressPostalCode;
		internal string LastName;
		internal string Spouse;
		internal string BusinessAddressState;
		internal string BusinessAddressStreet;
		internal string JobTitle;
		internal string YomiFirstName;
		internal string YomiLastName;
		internal string YomiCompanyName;
		internal string OfficeLocation;
		internal string RadioPhoneNumber;
		internal string Picture;
		internal string CustomerId;
		internal string GovernmentId;
		internal string IMAddress;
		internal string IMAddress2;
		internal string IMAddress3;
		internal string ManagerName;
		internal string CompanyMainPhone;
		internal string AccountName;
		internal string NickName;
		internal string MMS;
		/// <summary>
		/// The only non-string field. Being nullable keeps a missing tag distinct from every
		/// number, including 0. It is parsed from text on read, written back in invariant form, and
		/// compared as a number rather than as text.
		/// </summary>
		internal uint? NativeBodyType;

		/// <summary>
		/// A field whose tag does not appear among the children keeps its default of null. A
		/// repeated tag overwrites the field each time, so the last one wins. For example, two
		/// children with tag 287 carrying "Ann" then "Anna" leave FirstName as "Anna". The node's
		/// own tag is never checked, so a root with any tag is accepted, although ToNode() always
		/// emits 29.
		/// </summary>
		internal ContactApplicationData(WbxmlNode data)
		{
			// Only the direct children of data are read. Nested content is handled by
			// ContactCategories, ContactChildren and MessageBody.
			foreach (var child in data.Children)
			{
				// Tags with no case fall out of the switch and are dropped. They are not stored
				// anywhere, so ToNode() cannot write them back, and CompareTo never sees them.
				switch (child.Tag)
				{
				// Case order has no effect, because the switch picks a case by value. Moving or
				// adding a case changes nothing, as long as each tag appears once and matches the
				// tag ToNode() writes for the same field.
				case 261:
					// A later duplicate whose Text is null sets the field back to null and erases
					// a value stored by an earlier duplicate.
					Anniversary = child.Text;
					break;
				case 264:
					Birthday = child.Text;
					break;
				// Tags 277, 279 and 4362 carry sub-elements. The whole child element is therefore
				// passed to ContactCategories, ContactChildren and MessageBody instead of reading
				// its text.
				case 277:
					// A repeated tag 277 builds a fresh ContactCategories that replaces the
					// earlier one rather than merging with it. Tags 279 and 4362 behave the same
					// way for Children and Body.
					Categories = new ContactCategories(child);
					break;
				case 279:
					Children = new ContactChildren(child);
					break;
				case 4362:
					Body = new MessageBody(child);
					break;
				case 262:
					// The tag chosen here must match the tag ToNode() uses for the same field.
					// Otherwise a read followed by a write would move the value to a different
					// tag, and a later read would put it into another field or drop it.
					AssistantName = child.Text;
					break;
				case 263:
					AssistantPhoneNumber = child.Text;
					break;
				case 268: 
					Business2PhoneNumber = child.Text;
					break;
				case 269: 
					BusinessAddressCity = child.Text;
					break;
				case 275: 
					BusinessPhoneNumber = child.Text;
					break;
				case 311: 
					WebPage = child.Text;
					break;
				case 270:
					BusinessAddressCountry = child.Text;
					break;
				case 282:
					Department = child.Text;
					break;
				case 283: 
					Email1Address = child.Text;
					break;
				case 284:
					Email2Address = child.Text;
					break;
				case 285: 
					Email3Address = child.Text;
					break;
				case 274: 
					BusinessFaxNumber = child.Text;
					break;
				case 286: 
					FileAs = child.Text;
					break;
				case 317: 
					Alias = child.Text;
					break;
				case 287: 
					FirstName = child.Text;
					break;
				case 298: 
					MiddleName = child.Text;
					break;
				case 289: 
					HomeAddressCity = child.Text;
					break;
				case 290: 
					HomeAddressCountry = child.Text;
					break;
				case 294: 
					HomeFaxNumber = child.Text;
					break;
				case 295: 
					HomePhoneNumber = child.Text;
					break;
				case 288: 
					Home2PhoneNumber = child.Text;
					break;
				case 291: 
					HomeAddressPostalCode = child.Text;
					break;
				case 292:
					HomeAddressState = child.Text;
					break;
				case 293: 
					HomeAddressStreet = child.Text;
					break;
				case 299: 
					MobilePhoneNumber = child.Text;
					break;
				case 309:
					Suffix = child.Text;
					break;
				case 281: 
					CompanyName = child.Text;
					break;
				case 301:
					OtherAddressCity = child.Text;
					break;
				case 302: 
					OtherAddressCountry = child.Text;
					break;
				case 276: 
					CarPhoneNumber = child.Text;
					break;
				case 303:
					OtherAddressPostalCode = child.Text;
					break;
				case 304:
					OtherAddressState = child.Text;
					break;
				case 305:
					OtherAddressStreet = child.Text;
					break;
				case 306:
					PagerNumber = child.Text;
					break;
				case 310:
					Title = child.Text;
					break;
				case 271:
					BusinessAddressPostalCode = child.Text;
					break;
				case 297: 
					LastName = child.Text;
					break;
				case 308: 
					Spouse = child.Text;
					break;
				case 272: 
					BusinessAddressState = child.Text;
					break;
				case 273: 
					BusinessAddressStreet = child.Text;
					break;
				case 296: 
					JobTitle = child.Text;
					break;
				case 313:
					YomiFirstName = child.Text;
					break;
				case 314:
					YomiLastName = child.Text;
					break;
				case 312: 
					YomiCompanyName = child.Text;
					break;
				case 300: 
					OfficeLocation = child.Text;
					break;
				case 307: 
					RadioPhoneNumber = child.Text;
					break;
				case 316:
					Picture = child.Text;
					break;
				// Tags 3077 to 3086 fill ten string fields in ascending tag order, from CustomerId
				// to MMS. They are read like the lower tags, by copying child.Text.
				case 3077: 
					CustomerId = child.Text;
					break;
				case 3078: 
					GovernmentId = child.Text;
					break;
				case 3079: 
					IMAddress = child.Text;
					break;
				case 3080: 
					IMAddress2 = child.Text;
					break;
				case 3081:
					IMAddress3 = child.Text;
					break;
				case 3082:
					ManagerName = child.Text;
					break;
				case 3083: 
					CompanyMainPhone = child.Text;
					break;
				case 3084: 
					AccountName = child.Text;
					break;
				case 3085: 
					NickName = child.Text;
					break;
				case 3086: 
					MMS = child.Text;
					break;
				case 4374: 
					// This is the only case that converts text. A null Text leaves the field null
					// instead of throwing. Any other text goes through uint.Parse, which throws
					// FormatException for text such as "abc" and OverflowException for
					// "4294967296" or "-1". Such an exception ends the constructor, so no object
					// is produced and fields read from earlier children are lost with it.
					NativeBodyType = child.Text != null ? uint.Parse(child.Text) : null;
					break;
				}
			}
		}
		
		#region base members implementation

		// Empty constructor
		public ContactApplicationData() 
		{ 
		}

		/// <summary>
		/// Each non-null field yields exactly one child, and a null field yields none, so a contact
		/// with every field null gives a root with no children. Example: reading children 287
		/// "Ann", 999 "x" and 297 "Lee" sets FirstName and LastName and drops 999. ToNode() then
		/// returns root 29 with 287 "Ann" followed by 297 "Lee", because the FirstName block comes
		/// before the LastName block.
		/// </summary>
		public WbxmlNode ToNode()
		{
			// Children are appended in the order of the if-blocks below. That order differs from
			// both the declaration order and the input order. Alias, for instance, is written
			// first wherever its tag appeared in the input. Moving a block changes only the
			// position of that child in the output, not which children appear.
			var d = new WbxmlNode(29);
			
			if (Alias != null)
			{
				var element = new WbxmlNode(317);
				// The string is assigned unchanged, so whatever the field holds is emitted without
				// escaping or conversion at this level.
				element.Text = Alias;
				d.Add(element);
			}

			// Only the null test decides whether an element is written. The field's content never
			// suppresses an element.
			if (Anniversary != null)
			{
				var element = new WbxmlNode(261);
				element.Text = Anniversary;
				d.Add(element);
			}

			if (Birthday != null)
			{
				var element = new WbxmlNode(264);
				element.Text = Birthday;
				d.Add(element);
			}

			// A nested value writes its own element through its ToItem(). That element is added as it
			// is, with no extra wrapper from this method.
			if (Body != null)
			{
				d.Add(Body.ToItem());
			}

			if (WebPage != null)
			{
				var element = new WbxmlNode(311);
				element.Text = WebPage;
				d.Add(element);
			}

			if (Children != null)
			{
				d.Add(Children.ToItem());
			}

			if (BusinessAddressCountry != null)
			{
				var element = new WbxmlNode(270);
				element.Text = BusinessAddressCountry;
				d.Add(element);
			}

			if (Department != null)
			{
				var element = new WbxmlNode(282);
				element.Text = Department;
				d.Add(element);
			}

			if (Email1Address != null)
			{
				var element = new WbxmlNode(283);
				element.Text = Email1Address;
				d.Add(element);
			}

			if (Email2Address != null)
			{
				var element = new WbxmlNode(284);
				element.Text = Email2Address;
				d.Add(element);
			}

			if (Email3Address != null)
			{
				var element = new WbxmlNode(285);
				element.Text = Email3Address;
				d.Add(element);
			}

			if (BusinessFaxNumber != null)
			{
				var element = new WbxmlNode(274);
				element.Text = BusinessFaxNumber;
				d.Add(element);
			}

			if (FileAs != null)
			{
				var element = new WbxmlNode(286);
				element.Text = FileAs;
				d.Add(element);
			}

			if (FirstName != null)
			{
				var element = new WbxmlNode(287);
				element.Text = FirstName;
				d.Add(element);
			}

			if (HomeAddressCity != null)
			{
				var element = new WbxmlNode(289);
				element.Text = HomeAddressCity;
				d.Add(element);
			}

			if (HomeAddressCountry != null)
			{
				var element = new WbxmlNode(290);
				element.Text = HomeAddressCountry;
				d.Add(element);
			}

			if (HomeFaxNumber != null)
			{
				var element = new WbxmlNode(294);
				element.Text = HomeFaxNumber;
				d.Add(element);
			}

			if (HomePhoneNumber != null)
			{
				var element = new WbxmlNode(295);
				element.Text = HomePhoneNumber;
				d.Add(element);
			}

			if (Home2PhoneNumber != null)
			{
				var element = new WbxmlNode(288);
				element.Text = Home2PhoneNumber;
				d.Add(element);
			}

			if (HomeAddressPostalCode != null)
			{
				var element = new WbxmlNode(291);
				element.Text = HomeAddressPostalCode;
				d.Add(element);
			}

			if (HomeAddressState != null)
			{
				var element = new WbxmlNode(292);
				element.Text = HomeAddressState;
				d.Add(element);
			}

			if (HomeAddressStreet != null)
			{
				var element = new WbxmlNode(293);
				element.Text = HomeAddressStreet;
				d.Add(element);
			}

			// Tags are not emitted in numeric order. BusinessAddressCity (269) is written here
			// after the home address fields (288 to 295) and well before the other business
			// address parts.
			if (BusinessAddressCity != null)
			{
				var element = new WbxmlNode(269);
				element.Text = BusinessAddressCity;
				d.Add(element);
			}

			if (MiddleName != null)
			{
				var element = new WbxmlNode(298);
				element.Text = MiddleName;
				d.Add(element);
			}

			if (MobilePhoneNumber != null)
			{
				var element = new WbxmlNode(299);
				element.Text = MobilePhoneNumber;
				d.Add(element);
			}

			if (Suffix != null)
			{
				var element = new WbxmlNode(309);
				element.Text = Suffix;
				d.Add(element);
			}

			if (CompanyName != null)
			{
				var element = new WbxmlNode(281);
				element.Text = CompanyName;
				d.Add(element);
			}

			if (OtherAddressCity != null)
			{
				var element = new WbxmlNode(301);
				element.Text = OtherAddressCity;
				d.Add(element);
			}

			if (OtherAddressCountry != null)
			{
				var element = new WbxmlNode(302);
				element.Text = OtherAddressCountry;
				d.Add(element);
			}

			if (CarPhoneNumber != null)
			{
				var element = new WbxmlNode(276);
				element.Text = CarPhoneNumber;
				d.Add(element);
			}

			if (OtherAddressPostalCode != null)
			{
				var element = new WbxmlNode(303);
				element.Text = OtherAddressPostalCode;
				d.Add(element);
			}

			if (OtherAddressState != null)
			{
				var element = new WbxmlNode(304);
				element.Text = OtherAddressState;
				d.Add(element);
			}

			if (OtherAddressStreet != null)
			{
				var element = new WbxmlNode(305);
				element.Text = OtherAddressStreet;
				d.Add(element);
			}

			if (PagerNumber != null)
			{
				var element = new WbxmlNode(306);
				element.Text = PagerNumber;
				d.Add(element);
			}

			if (Title != null)
			{
				var element = new WbxmlNode(310);
				element.Text = Title;
				d.Add(element);
			}

			if (BusinessAddressPostalCode != null)
			{
				var element = new WbxmlNode(271);
				element.Text = BusinessAddressPostalCode;
				d.Add(element);
			}

			// AssistantName and AssistantPhoneNumber are written late here, although CompareTo
			// compares them early. Each method keeps its own order, and only the pairing of tag
			// and field has to agree between the constructor and ToNode().
			if (AssistantName != null)
			{
				var element = new WbxmlNode(262);
				element.Text = AssistantName;
				d.Add(element);
			}

			if (AssistantPhoneNumber != null)
			{
				var element = new WbxmlNode(263);
				element.Text = AssistantPhoneNumber;
				d.Add(element);
			}

			if (LastName != null)
			{
				var element = new WbxmlNode(297);
				element.Text = LastName;
				d.Add(element);
			}

			if (Spouse != null)
			{
				var element = new WbxmlNode(308);
				element.Text = Spouse;
				d.Add(element);
			}

			if (BusinessAddressState != null)
			{
				var element = new WbxmlNode(272);
				element.Text = BusinessAddressState;
				d.Add(element);
			}

			if (BusinessAddressStreet != null)
			{
				var element = new WbxmlNode(273);
				element.Text = BusinessAddressStreet;
				d.Add(element);
			}

			if (BusinessPhoneNumber != null)
			{
				var element = new WbxmlNode(275);
				element.Text = BusinessPhoneNumber;
				d.Add(element);
			}

			// Business2PhoneNumber is written after BusinessPhoneNumber, which is the reverse of
			// the order CompareTo uses for these two fields.
			if (Business2PhoneNumber != null)
			{
				var element = new WbxmlNode(268);
				element.Text = Business2PhoneNumber;
				d.Add(element);
			}

			if (JobTitle != null)
			{
				var element = new WbxmlNode(296);
				element.Text = JobTitle;
				d.Add(element);
			}

			if (OfficeLocation != null)
			{
				var element = new WbxmlNode(300);
				element.Text = OfficeLocation;
				d.Add(element);
			}

			if (RadioPhoneNumber != null)
			{
				var element = new WbxmlNode(307);
				element.Text = RadioPhoneNumber;
				d.Add(element);
			}

			if (Categories != null)
			{
				// The position of this block puts the categories element between RadioPhoneNumber
				// and Picture in the output. Its content comes entirely from
				// ContactCategories.ToItem().
				d.Add(Categories.ToItem());
			}

			if (Picture != null)
			{
				var element = new WbxmlNode(316);
				element.Text = Picture;
				d.Add(element);
			}

			// The fields read from tags 3077 to 3086 are not emitted as one run. IMAddress2,
			// IMAddress3 and MMS come last, after NativeBodyType and the three Yomi fields.
			if (CustomerId != null)
			{
				var element = new WbxmlNode(3077);
				element.Text = CustomerId;
				d.Add(element);
			}

			if (GovernmentId != null)
			{
				var element = new WbxmlNode(3078);
				element.Text = GovernmentId;
				d.Add(element);
			}

			if (IMAddress != null)
			{
				var element = new WbxmlNode(3079);
				element.Text = IMAddress;
				d.Add(element);
			}

			if (ManagerName != null)
			{
				var element = new WbxmlNode(3082);
				element.Text = ManagerName;
				d.Add(element);
			}

			if (CompanyMainPhone != null)
			{
				var element = new WbxmlNode(3083);
				element.Text = CompanyMainPhone;
				d.Add(element);
			}

			if (AccountName != null)
			{
				var element = new WbxmlNode(3084);
				element.Text = AccountName;
				d.Add(element);
			}

			if (NickName != null)
			{
				var element = new WbxmlNode(3085);
				element.Text = NickName;
				d.Add(element);
			}

			if (NativeBodyType != null)
			{
				var element = new WbxmlNode(4374);
				// The cast cannot fail here because the check above excludes null. Formatting with
				// InvariantCulture writes plain digits with no group separators in every culture,
				// so 4294967295 becomes "4294967295" and 2 becomes "2".
				element.Text = ((uint)NativeBodyType).ToString(System.Globalization.CultureInfo.InvariantCulture);
				d.Add(element);
			}

			if (YomiFirstName != null)
			{
				var element = new WbxmlNode(313);
				element.Text = YomiFirstName;
				d.Add(element);
			}

			if (YomiLastName != null)
			{
				var element = new WbxmlNode(314);
				element.Text = YomiLastName;
				d.Add(element);
			}

			if (YomiCompanyName != null)
			{
				var element = new WbxmlNode(312);
				element.Text = YomiCompanyName;
				d.Add(element);
			}

			if (IMAddress2 != null)
			{
				var element = new WbxmlNode(3080);
				element.Text = IMAddress2;
				d.Add(element);
			}

			if (IMAddress3 != null)
			{
				var element = new WbxmlNode(3081);
				element.Text = IMAddress3;
				d.Add(element);
			}

			if (MMS != null)
			{
				var element = new WbxmlNode(3086);
				element.Text = MMS;
				d.Add(element);
			}

			// A new root is built on every call and nothing is cached. Changing a field after this
			// call does not alter a node returned earlier.
			return d;
		}
		
		/// <summary>
		/// Entry point for IApplicationData callers. The cast throws InvalidCastException when
		/// other is some other IApplicationData type. A null other passes the cast and then fails
		/// inside CompareTo when its first field is read.
		/// </summary>
		public int CompareWith(IApplicationData other) 
		{
			// The result is exactly CompareTo's result, so it is always -1, 0 or 1.
			return CompareTo((ContactApplicationData)other); 
		}

		#endregion

		#region IComparable<> implementation
	
		/// <summary>
		/// Orders two contacts lexicographically over their fields in declaration order. The first
		/// field whose values differ decides, and the fields after it are not examined. If Birthday
		/// differs, FirstName is never read, even when it differs too. Each field goes through
		/// three tests: null ranks before a value, a value ranks after null, and two values are
		/// compared. Two nulls count as equal and move on to the next field.
		/// </summary>
		public int CompareTo(ContactApplicationData other)
		{
			// Reused for every field. It only carries the raw result of one comparison to the two
			// sign tests that follow it.
			int result;

			// Compare Anniversary
			if (Anniversary == null && other.Anniversary != null) return -1;
			// Null ranks below any value. A contact with no Anniversary therefore sorts before any
			// contact that has Anniversary text, whatever that text is.
			if (Anniversary != null && other.Anniversary == null) return  1;
			if (Anniversary != null && other.Anniversary != null)
			{
				// An ordinal comparison goes by UTF-16 code units, so it is case-sensitive and
				// ignores culture, and the InvariantCulture argument does not change the result.
				// "Smith" against "smith" compares 'S' (0x53) with 's' (0x73) and gives -1, and
				// "Z" sorts before "a".
				result = String.Compare(Anniversary, other.Anniversary, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				// String.Compare defines only the sign of its result, not its size. The result is
				// reduced to -1 or 1 here, and a 0 falls through to the next field.
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare Birthday
			if (Birthday == null && other.Birthday != null) return -1;
			if (Birthday != null && other.Birthday == null) return  1;
			if (Birthday != null && other.Birthday != null)
			{
				// Birthday is compared as text, not as a date or a number, so "10" sorts before
				// "9" because '1' (0x31) is lower than '9' (0x39).
				result = String.Compare(Birthday, other.Birthday, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare Categories
			if (Categories == null && other.Categories != null) return -1;
			if (Categories != null && other.Categories == null) return  1;
			if (Categories != null && other.Categories != null)
			{
				// A nested value decides through its own CompareTo, and only the sign of its
				// result is kept. When the two category sets differ, the comparison ends here,
				// before Children or any plain text field is looked at.
				result = Categories.CompareTo(other.Categories);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare Children
			if (Children == null && other.Children != null) return -1;
			if (Children != null && other.Children == null) return  1;
			if (Children != null && other.Children != null)
			{
				result = Children.CompareTo(other.Children);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare Body
			if (Body == null && other.Body != null) return -1;
			if (Body != null && other.Body == null) return  1;
			if (Body != null && other.Body != null)
			{
				// Body is compared before every plain text field except Anniversary and Birthday.
				// Contacts whose bodies differ are therefore ordered by body, whatever their names
				// hold.
				result = Body.CompareTo(other.Body);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare AssistantName
			if (AssistantName == null && other.AssistantName != null) return -1;
			if (AssistantName != null && other.AssistantName == null) return  1;
			if (AssistantName != null && other.AssistantName != null)
			{
				result = String.Compare(AssistantName, other.AssistantName, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare AssistantPhoneNumber
			if (AssistantPhoneNumber == null && other.AssistantPhoneNumber != null) return -1;
			if (AssistantPhoneNumber != null && other.AssistantPhoneNumber == null) return  1;
			if (AssistantPhoneNumber != null && other.AssistantPhoneNumber != null)
			{
				result = String.Compare(AssistantPhoneNumber, other.AssistantPhoneNumber, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare Business2PhoneNumber
			if (Business2PhoneNumber == null && other.Business2PhoneNumber != null) return -1;
			if (Business2PhoneNumber != null && other.Business2PhoneNumber == null) return  1;
			if (Business2PhoneNumber != null && other.Business2PhoneNumber != null)
			{
				// Business2PhoneNumber is compared before BusinessPhoneNumber, because the order
				// follows the field declarations rather than the names or the tag numbers.
				result = String.Compare(Business2PhoneNumber, other.Business2PhoneNumber, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare BusinessAddressCity
			if (BusinessAddressCity == null && other.BusinessAddressCity != null) return -1;
			if (BusinessAddressCity != null && other.BusinessAddressCity == null) return  1;
			if (BusinessAddressCity != null && other.BusinessAddressCity != null)
			{
				result = String.Compare(BusinessAddressCity, other.BusinessAddressCity, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare BusinessPhoneNumber
			if (BusinessPhoneNumber == null && other.BusinessPhoneNumber != null) return -1;
			if (BusinessPhoneNumber != null && other.BusinessPhoneNumber == null) return  1;
			if (BusinessPhoneNumber != null && other.BusinessPhoneNumber != null)
			{
				result = String.Compare(BusinessPhoneNumber, other.BusinessPhoneNumber, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare WebPage
			if (WebPage == null && other.WebPage != null) return -1;
			if (WebPage != null && other.WebPage == null) return  1;
			if (WebPage != null && other.WebPage != null)
			{
				result = String.Compare(WebPage, other.WebPage, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare BusinessAddressCountry
			if (BusinessAddressCountry == null && other.BusinessAddressCountry != null) return -1;
			if (BusinessAddressCountry != null && other.BusinessAddressCountry == null) return  1;
			if (BusinessAddressCountry != null && other.BusinessAddressCountry != null)
			{
				result = String.Compare(BusinessAddressCountry, other.BusinessAddressCountry, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare Department
			if (Department == null && other.Department != null) return -1;
			if (Department != null && other.Department == null) return  1;
			if (Department != null && other.Department != null)
			{
				result = String.Compare(Department, other.Department, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare Email1Address
			if (Email1Address == null && other.Email1Address != null) return -1;
			if (Email1Address != null && other.Email1Address == null) return  1;
			if (Email1Address != null && other.Email1Address != null)
			{
				// Email addresses compare case-sensitively as well, so "A" and "a" differ here and
				// give -1 instead of being treated as the same address.
				result = String.Compare(Email1Address, other.Email1Address, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare Email2Address
			if (Email2Address == null && other.Email2Address != null) return -1;
			if (Email2Address != null && other.Email2Address == null) return  1;
			if (Email2Address != null && other.Email2Address != null)
			{
				result = String.Compare(Email2Address, other.Email2Address, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare Email3Address
			if (Email3Address == null && other.Email3Address != null) return -1;
			if (Email3Address != null && other.Email3Address == null) return  1;
			if (Email3Address != null && other.Email3Address != null)
			{
				result = String.Compare(Email3Address, other.Email3Address, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare BusinessFaxNumber
			if (BusinessFaxNumber == null && other.BusinessFaxNumber != null) return -1;
			if (BusinessFaxNumber != null && other.BusinessFaxNumber == null) return  1;
			if (BusinessFaxNumber != null && other.BusinessFaxNumber != null)
			{
				result = String.Compare(BusinessFaxNumber, other.BusinessFaxNumber, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare FileAs
			if (FileAs == null && other.FileAs != null) return -1;
			if (FileAs != null && other.FileAs == null) return  1;
			if (FileAs != null && other.FileAs != null)
			{
				result = String.Compare(FileAs, other.FileAs, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare Alias
			if (Alias == null && other.Alias != null) return -1;
			if (Alias != null && other.Alias == null) return  1;
			if (Alias != null && other.Alias != null)
			{
				result = String.Compare(Alias, other.Alias, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare FirstName
			if (FirstName == null && other.FirstName != null) return -1;
			if (FirstName != null && other.FirstName == null) return  1;
			if (FirstName != null && other.FirstName != null)
			{
				// FirstName is not the leading key. Nineteen fields come before it, from
				// Anniversary through Alias, so sorting contacts with this method does not sort
				// them by name.
				result = String.Compare(FirstName, other.FirstName, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare MiddleName
			if (MiddleName == null && other.MiddleName != null) return -1;
			if (MiddleName != null && other.MiddleName == null) return  1;
			if (MiddleName != null && other.MiddleName != null)
			{
				result = String.Compare(MiddleName, other.MiddleName, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare HomeAddressCity
			if (HomeAddressCity == null && other.HomeAddressCity != null) return -1;
			if (HomeAddressCity != null && other.HomeAddressCity == null) return  1;
			if (HomeAddressCity != null && other.HomeAddressCity != null)
			{
				result = String.Compare(HomeAddressCity, other.HomeAddressCity, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare HomeAddressCountry
			if (HomeAddressCountry == null && other.HomeAddressCountry != null) return -1;
			if (HomeAddressCountry != null && other.HomeAddressCountry == null) return  1;
			if (HomeAddressCountry != null && other.HomeAddressCountry != null)
			{
				result = String.Compare(HomeAddressCountry, other.HomeAddressCountry, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare HomeFaxNumber
			if (HomeFaxNumber == null && other.HomeFaxNumber != null) return -1;
			if (HomeFaxNumber != null && other.HomeFaxNumber == null) return  1;
			if (HomeFaxNumber != null && other.HomeFaxNumber != null)
			{
				result = String.Compare(HomeFaxNumber, other.HomeFaxNumber, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare HomePhoneNumber
			if (HomePhoneNumber == null && other.HomePhoneNumber != null) return -1;
			if (HomePhoneNumber != null && other.HomePhoneNumber == null) return  1;
			if (HomePhoneNumber != null && other.HomePhoneNumber != null)
			{
				// HomePhoneNumber and Home2PhoneNumber are separate keys. The same number stored
				// in the first field of one contact and the second field of another still makes
				// the two compare unequal.
				result = String.Compare(HomePhoneNumber, other.HomePhoneNumber, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare Home2PhoneNumber
			if (Home2PhoneNumber == null && other.Home2PhoneNumber != null) return -1;
			if (Home2PhoneNumber != null && other.Home2PhoneNumber == null) return  1;
			if (Home2PhoneNumber != null && other.Home2PhoneNumber != null)
			{
				result = String.Compare(Home2PhoneNumber, other.Home2PhoneNumber, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare HomeAddressPostalCode
			if (HomeAddressPostalCode == null && other.HomeAddressPostalCode != null) return -1;
			if (HomeAddressPostalCode != null && other.HomeAddressPostalCode == null) return  1;
			if (HomeAddressPostalCode != null && other.HomeAddressPostalCode != null)
			{
				result = String.Compare(HomeAddressPostalCode, other.HomeAddressPostalCode, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare HomeAddressState
			if (HomeAddressState == null && other.HomeAddressState != null) return -1;
			if (HomeAddressState != null && other.HomeAddressState == null) return  1;
			if (HomeAddressState != null && other.HomeAddressState != null)
			{
				result = String.Compare(HomeAddressState, other.HomeAddressState, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare HomeAddressStreet
			if (HomeAddressStreet == null && other.HomeAddressStreet != null) return -1;
			if (HomeAddressStreet != null && other.HomeAddressStreet == null) return  1;
			if (HomeAddressStreet != null && other.HomeAddressStreet != null)
			{
				result = String.Compare(HomeAddressStreet, other.HomeAddressStreet, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare MobilePhoneNumber
			if (MobilePhoneNumber == null && other.MobilePhoneNumber != null) return -1;
			if (MobilePhoneNumber != null && other.MobilePhoneNumber == null) return  1;
			if (MobilePhoneNumber != null && other.MobilePhoneNumber != null)
			{
				result = String.Compare(MobilePhoneNumber, other.MobilePhoneNumber, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare Suffix
			if (Suffix == null && other.Suffix != null) return -1;
			if (Suffix != null && other.Suffix == null) return  1;
			if (Suffix != null && other.Suffix != null)
			{
				result = String.Compare(Suffix, other.Suffix, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare CompanyName
			if (CompanyName == null && other.CompanyName != null) return -1;
			if (CompanyName != null && other.CompanyName == null) return  1;
			if (CompanyName != null && other.CompanyName != null)
			{
				result = String.Compare(CompanyName, other.CompanyName, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare OtherAddressCity
			if (OtherAddressCity == null && other.OtherAddressCity != null) return -1;
			if (OtherAddressCity != null && other.OtherAddressCity == null) return  1;
			if (OtherAddressCity != null && other.OtherAddressCity != null)
			{
				result = String.Compare(OtherAddressCity, other.OtherAddressCity, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare OtherAddressCountry
			if (OtherAddressCountry == null && other.OtherAddressCountry != null) return -1;
			if (OtherAddressCountry != null && other.OtherAddressCountry == null) return  1;
			if (OtherAddressCountry != null && other.OtherAddressCountry != null)
			{
				result = String.Compare(OtherAddressCountry, other.OtherAddressCountry, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare CarPhoneNumber
			if (CarPhoneNumber == null && other.CarPhoneNumber != null) return -1;
			if (CarPhoneNumber != null && other.CarPhoneNumber == null) return  1;
			if (CarPhoneNumber != null && other.CarPhoneNumber != null)
			{
				result = String.Compare(CarPhoneNumber, other.CarPhoneNumber, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare OtherAddressPostalCode
			if (OtherAddressPostalCode == null && other.OtherAddressPostalCode != null) return -1;
			if (OtherAddressPostalCode != null && other.OtherAddressPostalCode == null) return  1;
			if (OtherAddressPostalCode != null && other.OtherAddressPostalCode != null)
			{
				result = String.Compare(OtherAddressPostalCode, other.OtherAddressPostalCode, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare OtherAddressState
			if (OtherAddressState == null && other.OtherAddressState != null) return -1;
			if (OtherAddressState != null && other.OtherAddressState == null) return  1;
			if (OtherAddressState != null && other.OtherAddressState != null)
			{
				result = String.Compare(OtherAddressState, other.OtherAddressState, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare OtherAddressStreet
			if (OtherAddressStreet == null && other.OtherAddressStreet != null) return -1;
			if (OtherAddressStreet != null && other.OtherAddressStreet == null) return  1;
			if (OtherAddressStreet != null && other.OtherAddressStreet != null)
			{
				result = String.Compare(OtherAddressStreet, other.OtherAddressStreet, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare PagerNumber
			if (PagerNumber == null && other.PagerNumber != null) return -1;
			if (PagerNumber != null && other.PagerNumber == null) return  1;
			if (PagerNumber != null && other.PagerNumber != null)
			{
				result = String.Compare(PagerNumber, other.PagerNumber, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare Title
			if (Title == null && other.Title != null) return -1;
			if (Title != null && other.Title == null) return  1;
			if (Title != null && other.Title != null)
			{
				result = String.Compare(Title, other.Title, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare BusinessAddressPostalCode
			if (BusinessAddressPostalCode == null && other.BusinessAddressPostalCode != null) return -1;
			if (BusinessAddressPostalCode != null && other.BusinessAddressPostalCode == null) return  1;
			if (BusinessAddressPostalCode != null && other.BusinessAddressPostalCode != null)
			{
				// Address parts are not grouped. BusinessAddressPostalCode is compared here, long
				// after BusinessAddressCity and BusinessAddressCountry, because the order follows
				// the field declarations.
				result = String.Compare(BusinessAddressPostalCode, other.BusinessAddressPostalCode, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare LastName
			if (LastName == null && other.LastName != null) return -1;
			if (LastName != null && other.LastName == null) return  1;
			if (LastName != null && other.LastName != null)
			{
				// LastName only breaks ties among contacts whose earlier fields, including
				// FirstName, all match.
				result = String.Compare(LastName, other.LastName, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare Spouse
			if (Spouse == null && other.Spouse != null) return -1;
			if (Spouse != null && other.Spouse == null) return  1;
			if (Spouse != null && other.Spouse != null)
			{
				result = String.Compare(Spouse, other.Spouse, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare BusinessAddressState
			if (BusinessAddressState == null && other.BusinessAddressState != null) return -1;
			if (BusinessAddressState != null && other.BusinessAddressState == null) return  1;
			if (BusinessAddressState != null && other.BusinessAddressState != null)
			{
				result = String.Compare(BusinessAddressState, other.BusinessAddressState, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare BusinessAddressStreet
			if (BusinessAddressStreet == null && other.BusinessAddressStreet != null) return -1;
			if (BusinessAddressStreet != null && other.BusinessAddressStreet == null) return  1;
			if (BusinessAddressStreet != null && other.BusinessAddressStreet != null)
			{
				result = String.Compare(BusinessAddressStreet, other.BusinessAddressStreet, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare JobTitle
			if (JobTitle == null && other.JobTitle != null) return -1;
			if (JobTitle != null && other.JobTitle == null) return  1;
			if (JobTitle != null && other.JobTitle != null)
			{
				result = String.Compare(JobTitle, other.JobTitle, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare YomiFirstName
			if (YomiFirstName == null && other.YomiFirstName != null) return -1;
			if (YomiFirstName != null && other.YomiFirstName == null) return  1;
			if (YomiFirstName != null && other.YomiFirstName != null)
			{
				result = String.Compare(YomiFirstName, other.YomiFirstName, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare YomiLastName
			if (YomiLastName == null && other.YomiLastName != null) return -1;
			if (YomiLastName != null && other.YomiLastName == null) return  1;
			if (YomiLastName != null && other.YomiLastName != null)
			{
				result = String.Compare(YomiLastName, other.YomiLastName, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare YomiCompanyName
			if (YomiCompanyName == null && other.YomiCompanyName != null) return -1;
			if (YomiCompanyName != null && other.YomiCompanyName == null) return  1;
			if (YomiCompanyName != null && other.YomiCompanyName != null)
			{
				result = String.Compare(YomiCompanyName, other.YomiCompanyName, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare OfficeLocation
			if (OfficeLocation == null && other.OfficeLocation != null) return -1;
			if (OfficeLocation != null && other.OfficeLocation == null) return  1;
			if (OfficeLocation != null && other.OfficeLocation != null)
			{
				result = String.Compare(OfficeLocation, other.OfficeLocation, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare RadioPhoneNumber
			if (RadioPhoneNumber == null && other.RadioPhoneNumber != null) return -1;
			if (RadioPhoneNumber != null && other.RadioPhoneNumber == null) return  1;
			if (RadioPhoneNumber != null && other.RadioPhoneNumber != null)
			{
				result = String.Compare(RadioPhoneNumber, other.RadioPhoneNumber, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare Picture
			if (Picture == null && other.Picture != null) return -1;
			if (Picture != null && other.Picture == null) return  1;
			if (Picture != null && other.Picture != null)
			{
				// Picture is compared ordinally like every other string. The scan runs until the
				// first differing code unit or the end of the shorter value, and a value that is a
				// prefix of the other ranks first.
				result = String.Compare(Picture, other.Picture, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare CustomerId
			if (CustomerId == null && other.CustomerId != null) return -1;
			if (CustomerId != null && other.CustomerId == null) return  1;
			if (CustomerId != null && other.CustomerId != null)
			{
				// The ten fields read from tags 3077 to 3086 are compared one after another,
				// CustomerId through MMS, after all the string fields read from tags 261 to 317.
				result = String.Compare(CustomerId, other.CustomerId, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare GovernmentId
			if (GovernmentId == null && other.GovernmentId != null) return -1;
			if (GovernmentId != null && other.GovernmentId == null) return  1;
			if (GovernmentId != null && other.GovernmentId != null)
			{
				result = String.Compare(GovernmentId, other.GovernmentId, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare IMAddress
			if (IMAddress == null && other.IMAddress != null) return -1;
			if (IMAddress != null && other.IMAddress == null) return  1;
			if (IMAddress != null && other.IMAddress != null)
			{
				result = String.Compare(IMAddress, other.IMAddress, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare IMAddress2
			if (IMAddress2 == null && other.IMAddress2 != null) return -1;
			if (IMAddress2 != null && other.IMAddress2 == null) return  1;
			if (IMAddress2 != null && other.IMAddress2 != null)
			{
				result = String.Compare(IMAddress2, other.IMAddress2, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare IMAddress3
			if (IMAddress3 == null && other.IMAddress3 != null) return -1;
			if (IMAddress3 != null && other.IMAddress3 == null) return  1;
			if (IMAddress3 != null && other.IMAddress3 != null)
			{
				result = String.Compare(IMAddress3, other.IMAddress3, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare ManagerName
			if (ManagerName == null && other.ManagerName != null) return -1;
			if (ManagerName != null && other.ManagerName == null) return  1;
			if (ManagerName != null && other.ManagerName != null)
			{
				result = String.Compare(ManagerName, other.ManagerName, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare CompanyMainPhone
			if (CompanyMainPhone == null && other.CompanyMainPhone != null) return -1;
			if (CompanyMainPhone != null && other.CompanyMainPhone == null) return  1;
			if (CompanyMainPhone != null && other.CompanyMainPhone != null)
			{
				result = String.Compare(CompanyMainPhone, other.CompanyMainPhone, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare AccountName
			if (AccountName == null && other.AccountName != null) return -1;
			if (AccountName != null && other.AccountName == null) return  1;
			if (AccountName != null && other.AccountName != null)
			{
				result = String.Compare(AccountName, other.AccountName, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare NickName
			if (NickName == null && other.NickName != null) return -1;
			if (NickName != null && other.NickName == null) return  1;
			if (NickName != null && other.NickName != null)
			{
				result = String.Compare(NickName, other.NickName, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare MMS
			if (MMS == null && other.MMS != null) return -1;
			if (MMS != null && other.MMS == null) return  1;
			if (MMS != null && other.MMS != null)
			{
				result = String.Compare(MMS, other.MMS, CultureInfo.InvariantCulture, CompareOptions.Ordinal);
				if (result < 0) return -1;
				if (result > 0) return 1;
			}

			// Compare NativeBodyType
			if (NativeBodyType == null && other.NativeBodyType != null) return -1;
			// NativeBodyType follows the same null-before-value rule as the string fields. A
			// contact without it ranks below one that has it, even when the other value is 0.
			if (NativeBodyType != null && other.NativeBodyType == null) return  1;
			// NativeBodyType is the last key. A new field must be added here as well as to the
			// constructor switch and to ToNode(). Otherwise a change to that field leaves two
			// contacts comparing equal and goes unnoticed.
			if (NativeBodyType != null && other.NativeBodyType != null)
			{
				// The values are compared as numbers, not as text. 2 against 10 gives -1 here,
				// whereas comparing the texts "2" and "10" ordinally would give 1.
				if ((uint)NativeBodyType < (uint)other.NativeBodyType) return -1;
				if ((uint)NativeBodyType > (uint)other.NativeBodyType) return 1;
			}
			
			// Everything is equal
			return 0;
		}
		
		#endregion
	}
}
