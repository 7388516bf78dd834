/*
 * Declares a visitor with one Visit overload for each of 26 item types, a Name, and 266 read-only
 * string properties named Text1 to Text266. A caller passes an item to the overload that matches
 * it, and the implementer does that type's work there. The interface sets no order among Visit
 * calls, and none between them and reads of Name or the strings.
 */
namespace TalveLor
{
    internal interface IItemVisitor
    {
        /// <summary>
        /// Get-only, so callers can read it but never set it through this interface. The interface
        /// places no rule on null or empty values and leaves that to each implementation.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The overloads differ only in parameter type. C# picks one at compile time from the
        /// argument's declared type, not its runtime type, so the overload that runs depends on how
        /// the caller's variable is typed.
        /// </summary>
        void Visit(TF item);

        void Visit(FG item);

        void Visit(RG item);

        void Visit(BH item);

        void Visit(SG item);

        void Visit(KI item);

        /// <summary>
        /// No overload takes context beyond the item or returns a value. A visitor that needs to
        /// carry data from one call to the next must keep it in its own fields, and using one
        /// visitor for many items shares that state across all of them.
        /// </summary>
        void Visit(FH item);

        void Visit(VG item);

        void Visit(TG item);

        void Visit(UH item);

        void Visit(GH item);

        void Visit(IH item);

        /// <summary>
        /// An implementation with no work for some item type must still define that overload, even
        /// with an empty body, because an interface member cannot be left out.
        /// </summary>
        void Visit(HH item);

        void Visit(WH item);

        void Visit(JH item);

        void Visit(YH item);

        void Visit(PH item);

        void Visit(QH item);

        void Visit(TH item);

        void Visit(ZH item);

        void Visit(BI item);

        void Visit(VF item);

        void Visit(OH item);

        void Visit(AI item);

        void Visit(EI item);

        /// <summary>
        /// NH is the last of the 26 overloads. Adding another item type means adding an overload
        /// here, and every class that implements this interface must then add a matching method or
        /// the build fails, unless the new member is given a default body.
        /// </summary>
        void Visit(NH item);

        /// <summary>
        /// Every implementing class must supply all 266 string properties as well as the 26
        /// overloads. The interface does not say whether an implementation computes each value on
        /// every read or returns a stored one, so repeated reads are not promised to give the same
        /// instance.
        /// </summary>
        string Text1 { get; }

        string Text2 { get; }

        string Text3 { get; }

        string Text4 { get; }

        string Text5 { get; }

        string Text6 { get; }

        string Text7 { get; }

        string Text8 { get; }

        string Text9 { get; }

        string Text10 { get; }

        string Text11 { get; }

        string Text12 { get; }

        string Text13 { get; }

        string Text14 { get; }

        string Text15 { get; }

        string Text16 { get; }

        string Text17 { get; }

        string Text18 { get; }

        string Text19 { get; }

        string Text20 { get; }

        string Text21 { get; }

        string Text22 { get; }

        string Text23 { get; }

        string Text24 { get; }

        string Text25 { get; }

        string Text26 { get; }

        string Text27 { get; }

        string Text28 { get; }

        string Text29 { get; }

        string Text30 { get; }

        string Text31 { get; }

        string Text32 { get; }

        string Text33 { get; }

        string Text34 { get; }

        string Text35 { get; }

        string Text36 { get; }

        string Text37 { get; }

        string Text38 { get; }

        string Text39 { get; }

        string Text40 { get; }

        string Text41 { get; }

        string Text42 { get; }

        string Text43 { get; }

        string Text44 { get; }

        string Text45 { get; }

        string Text46 { get; }

        string Text47 { get; }

        string Text48 { get; }

        string Text49 { get; }

        /// <summary>
        /// The number is part of each property's name only. There is no indexer or collection, so
        /// code cannot loop over Text1 to Text266 by number without a switch or reflection.
        /// </summary>
        string Text50 { get; }

        string Text51 { get; }

        string Text52 { get; }

        string Text53 { get; }

        string Text54 { get; }

        string Text55 { get; }

        string Text56 { get; }

        string Text57 { get; }

        string Text58 { get; }

        string Text59 { get; }

        string Text60 { get; }

        string Text61 { get; }

        string Text62 { get; }

        string Text63 { get; }

        string Text64 { get; }

        string Text65 { get; }

        string Text66 { get; }

        string Text67 { get; }

        string Text68 { get; }

        string Text69 { get; }

        string Text70 { get; }

        string Text71 { get; }

        string Text72 { get; }

        string Text73 { get; }

        string Text74 { get; }

        string Text75 { get; }

        string Text76 { get; }

        string Text77 { get; }

        string Text78 { get; }

        string Text79 { get; }

        string Text80 { get; }

        string Text81 { get; }

        string Text82 { get; }

        string Text83 { get; }

        string Text84 { get; }

        string Text85 { get; }

        string Text86 { get; }

        string Text87 { get; }

        string Text88 { get; }

        string Text89 { get; }

        string Text90 { get; }

        string Text91 { get; }

        string Text92 { get; }

        string Text93 { get; }

        string Text94 { get; }

        string Text95 { get; }

        string Text96 { get; }

        string Text97 { get; }

        string Text98 { get; }

        string Text99 { get; }

        /// <summary>
        /// A class may implement these properties explicitly; they are then reachable only through
        /// an IItemVisitor reference and not through the class type.
        /// </summary>
        string Text100 { get; }

        string Text101 { get; }

        string Text102 { get; }

        string Text103 { get; }

        string Text104 { get; }

        string Text105 { get; }

        string Text106 { get; }

        string Text107 { get; }

        string Text108 { get; }

        string Text109 { get; }

        string Text110 { get; }

        string Text111 { get; }

        string Text112 { get; }

        string Text113 { get; }

        string Text114 { get; }

        string Text115 { get; }

        string Text116 { get; }

        string Text117 { get; }

        string Text118 { get; }

        string Text119 { get; }

        string Text120 { get; }

        string Text121 { get; }

        string Text122 { get; }

        string Text123 { get; }

        string Text124 { get; }

        string Text125 { get; }

        string Text126 { get; }

        string Text127 { get; }

        string Text128 { get; }

        string Text129 { get; }

        string Text130 { get; }

        string Text131 { get; }

        string Text132 { get; }

        string Text133 { get; }

        string Text134 { get; }

        string Text135 { get; }

        string Text136 { get; }

        string Text137 { get; }

        string Text138 { get; }

        string Text139 { get; }

        string Text140 { get; }

        string Text141 { get; }

        string Text142 { get; }

        string Text143 { get; }

        string Text144 { get; }

        string Text145 { get; }

        string Text146 { get; }

        string Text147 { get; }

        string Text148 { get; }

        string Text149 { get; }

        string Text150 { get; }

        string Text151 { get; }

        string Text152 { get; }

        string Text153 { get; }

        string Text154 { get; }

        string Text155 { get; }

        string Text156 { get; }

        string Text157 { get; }

        string Text158 { get; }

        string Text159 { get; }

        string Text160 { get; }

        string Text161 { get; }

        string Text162 { get; }

        string Text163 { get; }

        string Text164 { get; }

        string Text165 { get; }

        string Text166 { get; }

        string Text167 { get; }

        string Text168 { get; }

        string Text169 { get; }

        string Text170 { get; }

        string Text171 { get; }

        string Text172 { get; }

        string Text173 { get; }

        string Text174 { get; }

        string Text175 { get; }

        string Text176 { get; }

        string Text177 { get; }

        string Text178 { get; }

        string Text179 { get; }

        string Text180 { get; }

        string Text181 { get; }

        string Text182 { get; }

        string Text183 { get; }

        string Text184 { get; }

        string Text185 { get; }

        string Text186 { get; }

        string Text187 { get; }

        string Text188 { get; }

        string Text189 { get; }

        string Text190 { get; }

        string Text191 { get; }

        string Text192 { get; }

        string Text193 { get; }

        string Text194 { get; }

        string Text195 { get; }

        string Text196 { get; }

        string Text197 { get; }

        string Text198 { get; }

        string Text199 { get; }

        string Text200 { get; }

        string Text201 { get; }

        string Text202 { get; }

        string Text203 { get; }

        string Text204 { get; }

        string Text205 { get; }

        string Text206 { get; }

        string Text207 { get; }

        string Text208 { get; }

        string Text209 { get; }

        string Text210 { get; }

        string Text211 { get; }

        string Text212 { get; }

        string Text213 { get; }

        string Text214 { get; }

        string Text215 { get; }

        string Text216 { get; }

        string Text217 { get; }

        string Text218 { get; }

        string Text219 { get; }

        string Text220 { get; }

        string Text221 { get; }

        string Text222 { get; }

        string Text223 { get; }

        string Text224 { get; }

        string Text225 { get; }

        string Text226 { get; }

        string Text227 { get; }

        string Text228 { get; }

        string Text229 { get; }

        string Text230 { get; }

        string Text231 { get; }

        string Text232 { get; }

        string Text233 { get; }

        string Text234 { get; }

        string Text235 { get; }

        string Text236 { get; }

        string Text237 { get; }

        string Text238 { get; }

        string Text239 { get; }

        string Text240 { get; }

        string Text241 { get; }

        string Text242 { get; }

        string Text243 { get; }

        string Text244 { get; }

        string Text245 { get; }

        string Text246 { get; }

        string Text247 { get; }

        string Text248 { get; }

        string Text249 { get; }

        string Text250 { get; }

        string Text251 { get; }

        string Text252 { get; }

        string Text253 { get; }

        string Text254 { get; }

        string Text255 { get; }

        string Text256 { get; }

        string Text257 { get; }

        string Text258 { get; }

        string Text259 { get; }

        string Text260 { get; }

        string Text261 { get; }

        string Text262 { get; }

        string Text263 { get; }

        string Text264 { get; }

        string Text265 { get; }

        /// <summary>
        /// Text266 is the last property. As with the Visit overloads, adding Text267 forces a
        /// change in every implementing class, and removing any property also breaks every caller
        /// that reads it.
        /// </summary>
        string Text266 { get; }
    }
}
