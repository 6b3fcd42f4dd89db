using UnityEngine;
using System;
using System.Globalization;

public class DestruirSeccion : MonoBehaviour {

	public GameObject SigSeccTutorial;
	// Use this for initialization
	
	void Awake () {
		// With only this section under the root, SigSeccTutorial keeps its Inspector value.
		if( transform.root.childCount > 1 ){
			GameObject actual = null;
			// Scans every other section under the root, inactive ones included, skipping the one
			// that holds this object.
			foreach (Transform child in transform.root) {
				if(child!=transform.parent){
					if(actual!=null){
						// Keeps the name that sorts first, so "Seccion2" is picked before
						// "Seccion10". On ties the earlier child stays.
						if(CompareNatural(actual.name, child.name)>0){
							actual = child.gameObject;
						}
					}else{
						actual = child.gameObject;
					}
				}
			}
			SigSeccTutorial = actual;
		}
		// Each clip starts 0.1 s in. An Animation component must be present, or this throws.
		foreach(AnimationState anim in GetComponent<Animation>()){
			anim.time=0.1f;
		}
			
	}
	
	void ActivarSigSeccion (){
		if(SigSeccTutorial!=null){
			SigSeccTutorial.SetActive(true);
		}
	}
	
	void DestruirSecc (){
		// Removes the whole section, this object's parent, not just this object.
		Destroy( transform.parent.gameObject);
	}
	
	
	
	
	
		/// <summary>
		/// Compares the strings using a "natural order" algorithm that sorts numeral substrings by numeric value
		/// and not ASCII/Unicode value, e.g. z1.doc, z5.doc, z10.doc, z20.doc, z50.doc, z100.doc.
		/// </summary>
		/// <param name="strA">First string to compare</param>
		/// <param name="strB">Second string to compare</param>
		/// <returns>0 if the strings are equivalent, a negative value if strA is before strB or a positive value if strA is after strB.</returns>
		/// <seealso cref="CompareInfo.Compare(string, string)">CompareInfo.Compare</seealso>
		public static int CompareNatural
			(string strA, string strB) {
			// Case is ignored under the invariant culture, so "Paso2" and "paso2" compare equal.
			return CompareNatural
				(strA, strB, CultureInfo.InvariantCulture, CompareOptions.IgnoreCase);
		}

		/// <summary>
		/// Standard string compare function that uses natural ordering for numerals within the strings
		/// to avoid such sequences as: 1, 10, 12, 2, 3 and instead produce 1, 2, 3, 10, 12.
		/// </summary>
		/// <param name="strA">first string to compare</param>
		/// <param name="strB">second string to compare</param>
		/// <param name="culture">specific culture sensitivity to use for the comparison</param>
		/// <param name="options">string comparison options</param>
		/// <returns>0 if the strings are the same, a negative value if strA appears before strB or a positive value if strA appears after strB.</returns>
		/// <seealso cref="CompareInfo.Compare(string, string, CompareOptions)">CompareInfo.Compare</seealso>
		/// <seealso cref="CompareOptions"/>
		public static int CompareNatural(string strA, string strB,
			System.Globalization.CultureInfo culture, System.Globalization.CompareOptions options) {
			// Neither string may be null, since their Length is read.
			CompareInfo cmp = culture.CompareInfo;
			int iA = 0;
			int iB = 0;
			int softResult = 0;
			int softResultWeight = 0;

			// Each pass consumes one whole digit run or one whole non-digit run from both strings.
			while (iA < strA.Length && iB < strB.Length) {
				bool isDigitA = Char.IsDigit(strA[iA]);
				bool isDigitB = Char.IsDigit(strB[iB]);
				if (isDigitA != isDigitB) {
					// one is a digit and not the other, let CompareInfo sort out which is less
					// (most cultures have unicode digits in order from 0 to 9)
					return cmp.Compare
						(strA, iA, strB, iB, options);
				} else if (!isDigitA && !isDigitB) {
					// both are not digits
					// read until we have a full string of non-digits or a full string of digits, then compare them
					int similarA = iA + 1;
					int similarB = iB + 1;

					// find similar characters
					while (similarA < strA.Length && !Char.IsDigit(strA[similarA]))
						similarA++;

					while (similarB < strB.Length && !Char.IsDigit(strB[similarB]))
						similarB++;

					// substring both from their positions to those positions in length
					int result = cmp.Compare
						(strA, iA, similarA - iA, strB, iB, similarB - iB, options);

					if (result != 0) {
						string remA = strA.Substring(iA, similarA - iA);
						string remB = strB.Substring(iB, similarB - iB);

						// prefer different values like "g" and "h" over "g -" and "h  "
						// so the similar ' ' characters do not cancel or short circuit the outcome
						int remResult = cmp.Compare(remA + "1", remB + "2", options);
						// The order holds whichever digit follows, so the runs decide it.
						// Otherwise it only counts as a soft result.
						if (remResult == cmp.Compare(remA + "2", remB + "1", options)) {
							return cmp.Compare
								(strA, iA, strB, iB, options);
						} else if (softResultWeight < 1) {
							// Only the first text difference is kept, at the lowest weight.
							softResult = result;
							softResultWeight = 1;
						}
					}

					iA = similarA;
					iB = similarB;
				} else {
					// both are digits
					// we start from the first digit, convert it to its unicode numeral value
					char zero = strA[iA];
					// Gives the zero of the same digit script, e.g. '7' minus 7 is '0'.
					zero = (char) (zero - (int) Char.GetNumericValue(strA[iA]));

					char uZeroA = zero;
					char uZeroB = (char) (strB[iB] - (int) Char.GetNumericValue(strB[iB]));

					int nZeroA = iA;
					int nZeroB = iB;

					// advance past the unicode characters representing zero in string A
					while (nZeroA < strA.Length && strA[nZeroA] == uZeroA)
						nZeroA++;

					// advance past the unicode characters representing zero in string B
					while (nZeroB < strB.Length && strB[nZeroB] == uZeroB)
						nZeroB++;

					// count up the digits after those characters, and compare for "whole number value"
					int numDigitA;
					int numDigitB;
					int numResult = 0;

					// numResult keeps the first differing digit, e.g. 123 against 129 gives -1. A
					// longer run still wins over it.
					do {
						isDigitA = (nZeroA < strA.Length && Char.IsDigit(strA[nZeroA]));
						isDigitB = (nZeroB < strB.Length && Char.IsDigit(strB[nZeroB]));
						numDigitA = (isDigitA ? (int) Char.GetNumericValue(strA[nZeroA]) : 0);
						numDigitB = (isDigitB ? (int) Char.GetNumericValue(strB[nZeroB]) : 0);

						if (isDigitA && (strA[nZeroA] - numDigitA) != uZeroA) {
							// it is a unicode digit and its offset from the previous Unicode zero value does not equal the same value for this non-zero number
							// this isn't a part of the current number, so a longer sequence elsewhere takes precedence
							isDigitA = false;
						}

						if (isDigitB && (strB[nZeroB] - numDigitB) != uZeroB) {
							// it is a unicode digit and its offset from the previous Unicode zero value does not equal the same value for this non-zero number
							// this isn't a part of the current number, so a longer sequence elsewhere takes precedence
							isDigitB = false;
						}

						if (isDigitA && isDigitB) {
							if (numDigitA != numDigitB && numResult == 0) {
								numResult = (numDigitA < numDigitB ? -1 : 1);
							}

							nZeroA++;
							nZeroB++;
						}
					} while (isDigitA && isDigitB);

					if (isDigitA != isDigitB) {
						// one has a different length than the other (e.g. 999 and 1000)
						// in that case, we ignore the exact sequence and call the string with more digits greater
						// (this algorithm relies on cultures having unicode digits in order and in sequence also)
						return (!isDigitA ? -1 : 1);
					} else if (numResult != 0) {
						// return the first non-matching numeric result we got
						// (e.g. "a3a" is greater or less than "a2a" but "a29a" is greater or less than "a3a" because 29>3 at first digit
						return numResult;
					}

					// well, i suppose they are equal, that or there has been an overflow
					// resume normal operation after the sequence of zeros and digits
					// (however, we have just discovered that the two digits are equal for comparing later text)
					int numLenA = nZeroA - iA;
					int numLenB = nZeroB - iB;
					if (numLenA != numLenB) {
						// we consider "a0001a" to be less than "a001a" because it has more leading zeros
						return (numLenA <= numLenB ? 1 : -1);
					}

					// A digit-script difference replaces an earlier text-only soft result. Only
					// the first one is kept.
					if (zero != uZeroB && softResultWeight < 2) {
						// numeric characters with the same numeric value but a different character are better than real zeroes
						// and also reflect back to unicode ordering which is important natively but not normally,
						// we only accept these results as "soft" results unless they are all we have in the string
						softResult = cmp.Compare(strA, iA, 1, strB, iB, 1, options);
						softResultWeight = 2;
					}
					
					iA = nZeroA;
					iB = nZeroB;
				}
			}

			// if we aren't through this string then it is greater
			if (iA < strA.Length || iB < strB.Length) {
				// All runs matched, so the string with characters left over sorts later, e.g. "a1"
				// before "a1b".
				return (iA >= strA.Length ? -1 : 1);
			}

			// if equivalent with soft results, return the soft results
			// (e.g. "g" versus "h" while still ignoring things like spaces "g " versus "h-")
			if (softResult != 0) {
				return softResult;
			}

			// if it's a tie, return the normal result
			return 0;
		}
}
